using System.Collections.Generic;
using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts {
    /// <summary>
    /// Helper class to insert the results of the search (in table GBAuftragAdresseInfo) in the result table during a FTS search.
    /// </summary>
    class GBAuftragAdresseInfoInsert : AuskunftInsert {

		protected override string TableName => "GBAuftragAdresseInfo";

		public GBAuftragAdresseInfoInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator filterJoinGenerator)
			: base(matchedColumnNames, filterJoinGenerator) {
		}

		/// <summary>
		/// Only order results are reachable; other types return without joining, while the order
		/// filters are still added below.
		/// </summary>
		protected override void AddJoinForResultType(AuskunftResultType searchType, Query query) {
			if (searchType != AuskunftResultType.Auftrag) {
				return;
			}
			// Match row ids are GBAuftragAdresseInfo ids, which lead to the order through
			// #Auftrag.
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.Join("GBAuftrag", j => j.On("GBAuftrag.ID", "GBAuftragAdresseInfo.#Auftrag"));
		}

		/// <summary>
		/// Filters on GBAuftrag regardless of result type, even when no join was added.
		/// </summary>
		protected override void AddWhereForResultType(AuskunftResultType searchType, Query query) {
			queryFilterGenerator.AddQueryFilters(query, "GBAuftrag");
		}

	}
}
