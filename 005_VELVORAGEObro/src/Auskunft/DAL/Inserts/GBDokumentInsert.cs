using System.Collections.Generic;
using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts {
    
    /// <summary>
    /// Helper class to insert the results of the search (in table GBDokument) in the result table during a FTS search.
    /// </summary>
    class GBDokumentInsert : AuskunftInsert {

		protected override string TableName => "GBDokument";

		public GBDokumentInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator filterJoinGenerator)
			: base(matchedColumnNames, filterJoinGenerator) {
		}
		
		/// <summary>
		/// Only document results are reachable; the match id is already the document id, and no
		/// filters are added.
		/// </summary>
		protected override void AddJoinForResultType(AuskunftResultType searchType, Query query) {
			if (searchType != AuskunftResultType.Dokument) {
				return;
			}
			AddJoinForSearchDokument(searchType, query);
		}

		private void AddJoinForSearchDokument(AuskunftResultType searchType, Query query) {
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"));
		}

		protected override void AddWhereForResultType(AuskunftResultType searchType, Query query) {

		}
	}
}
