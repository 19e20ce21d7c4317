using System.Collections.Generic;
using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts {
    
    /// <summary>
    /// Helper class to insert the results of the search (in table GBMitarbeiter) in the result table during a FTS search.
    /// </summary>
    class GBMitarbeiterInsert : AuskunftInsert {

		protected override string TableName => "GBMitarbeiter";

		public GBMitarbeiterInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator filterJoinGenerator)
			: base(matchedColumnNames, filterJoinGenerator) {
		}

		/// <summary>
		/// Only order results are reachable from staff members.
		/// </summary>
		protected override void AddJoinForResultType(AuskunftResultType searchType, Query query) {
			if (searchType != AuskunftResultType.Auftrag) {
				return;
			}
			// An order matches if the staff member is either the on-site appointment member or the
			// responsible one; the raw condition inlines the match table name.
			query
				.Join("GBAuftrag", j => j
					.WhereRaw("(GBAuftrag.#Mitarbeiter#VorOrtTermin = " + TableNameFTSMatches + ".ID OR GBAuftrag.#Mitarbeiter#verantwortlich = " + TableNameFTSMatches + ".ID)")
				);
		}

		protected override void AddWhereForResultType(AuskunftResultType searchType, Query query) {
			queryFilterGenerator.AddQueryFilters(query, "GBAuftrag");
		}

	}
}
