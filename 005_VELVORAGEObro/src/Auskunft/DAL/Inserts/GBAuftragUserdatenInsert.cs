using System.Collections.Generic;
using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts {

    /// <summary>
    /// Helper class to insert the results of the search (in table GBAuftragUserdaten) in the result table during a FTS search.
    /// </summary>
    class GBAuftragUserdatenInsert : AuskunftInsert {

		protected override string TableName => "GBAuftragUserdaten";

		public GBAuftragUserdatenInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator filterJoinGenerator)
			: base(matchedColumnNames, filterJoinGenerator) {
		}

		/// <summary>
		/// Only order results are reachable; no filters are added for this table.
		/// </summary>
		protected override void AddJoinForResultType(AuskunftResultType searchType, Query query) {
			if (searchType != AuskunftResultType.Auftrag) {
				return;
			}
			query
				.Join(TableName, j => j.On(TableName + "._#Auftrag", TableNameFTSMatches + ".ID"))
				.Join("GBAuftrag", "GBAuftrag.ID", TableName + "._#Auftrag");
		}

		protected override void AddWhereForResultType(AuskunftResultType searchType, Query query) {

		}
	}

}
