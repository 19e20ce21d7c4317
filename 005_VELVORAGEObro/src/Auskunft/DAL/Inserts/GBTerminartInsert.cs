using System.Collections.Generic;
using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts {

    /// <summary>
    /// Helper class to insert the results of the search (in table GBTerminart) in the result table during a FTS search.
    /// </summary>
    class GBTerminartInsert : AuskunftInsert {

		protected override string TableName => "GBTerminart";

		public GBTerminartInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator filterJoinGenerator)
			: base(matchedColumnNames, filterJoinGenerator) {
		}

		/// <summary>
		/// Only order results are reachable from appointment types.
		/// </summary>
		protected override void AddJoinForResultType(AuskunftResultType searchType, Query query) {
			if (searchType != AuskunftResultType.Auftrag) {
				return;
			}
			// Every appointment of the matched type leads to its order, so one type can yield many
			// orders.
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.Join("GBTermin", "GBTermin.#Terminart", "GBTerminart.ID")
				.Join("GBAuftrag", j => j.On("GBAuftrag.ID", "GBTermin.#Auftrag"));
		}

		protected override void AddWhereForResultType(AuskunftResultType searchType, Query query) {
			queryFilterGenerator.AddQueryFilters(query, "GBAuftrag");
		}
	}
}
