using System.Collections.Generic;
using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts {
    
    /// <summary>
    /// Helper class to insert the results of the search (in table GBLagerort) in the result table during a FTS search.
    /// </summary>
    class GBLagerortInsert : AuskunftInsert {

		protected override string TableName => "GBLagerort";

		public GBLagerortInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator filterJoinGenerator)
			: base(matchedColumnNames, filterJoinGenerator) {
		}

		/// <summary>
		/// Match ids are storage-place ids compared with the order's #Lagerort; the storage table
		/// itself is not joined.
		/// </summary>
		protected override void AddJoinForResultType(AuskunftResultType searchType, Query query) {
			if(searchType != AuskunftResultType.Auftrag) {
				return;
			}
			query
				.Join("GBAuftrag", j => j.On("GBAuftrag.#Lagerort", TableNameFTSMatches + ".ID"));
		}

		protected override void AddWhereForResultType(AuskunftResultType searchType, Query query) {
			queryFilterGenerator.AddQueryFilters(query, "GBAuftrag");
		}

	}
}
