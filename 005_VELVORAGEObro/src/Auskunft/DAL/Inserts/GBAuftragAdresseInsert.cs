using System.Collections.Generic;
using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts {

    /// <summary>
    /// Helper class to insert the results of the search (in table GBAuftragAdresse) in the result table during a FTS search.
    /// </summary>
    class GBAuftragAdresseInsert : AuskunftInsert {

		protected override string TableName => "GBAuftragAdresse";

		public GBAuftragAdresseInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator filterJoinGenerator)
			: base(matchedColumnNames, filterJoinGenerator) {
		}

		/// <summary>
		/// Only order results are reachable; other result types get no join but still the order
		/// filters.
		/// </summary>
		protected override void AddJoinForResultType(AuskunftResultType searchType, Query query) {
			if (searchType != AuskunftResultType.Auftrag) {
				return;
			}
			// A match id is a link-table id, so each hit maps to exactly one order.
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.Join("GBAuftrag", j => j.On("GBAuftrag.ID", "GBAuftragAdresse.#Auftrag"));
		}

		/// <summary>
		/// Always filters GBAuftrag, including for result types that skipped the join.
		/// </summary>
		protected override void AddWhereForResultType(AuskunftResultType searchType, Query query) {
			queryFilterGenerator.AddQueryFilters(query, "GBAuftrag");
		}
	}
}
