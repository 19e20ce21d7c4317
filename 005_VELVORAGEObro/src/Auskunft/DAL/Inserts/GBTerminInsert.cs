using System.Collections.Generic;
using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts {
    
    /// <summary>
    /// Helper class to insert the results of the search (in table GBTermin) in the result table during a FTS search.
    /// </summary>
    class GBTerminInsert : AuskunftInsert {

		protected override string TableName => "GBTermin";

		public GBTerminInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator filterJoinGenerator)
			: base(matchedColumnNames, filterJoinGenerator) {
		}

		/// <summary>
		/// Only order results are reachable; each appointment maps to the order in its #Auftrag.
		/// </summary>
		protected override void AddJoinForResultType(AuskunftResultType searchType, Query query) {
			if (searchType != AuskunftResultType.Auftrag) {
				return;
			}
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.Join("GBAuftrag", j => j.On("GBAuftrag.ID", "GBTermin.#Auftrag"));
		}

		protected override void AddWhereForResultType(AuskunftResultType searchType, Query query) {
			queryFilterGenerator.AddQueryFilters(query, "GBAuftrag");
		}
	}
}
