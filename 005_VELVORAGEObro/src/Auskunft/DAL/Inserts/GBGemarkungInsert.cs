using System.Collections.Generic;
using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts {
    
    /// <summary>
    /// Helper class to insert the results of the search (in table GBGemarkung) in the result table during a FTS search.
    /// </summary>
    class GBGemarkungInsert : AuskunftInsert {

		protected override string TableName => "GBGemarkung";

		public GBGemarkungInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator filterJoinGenerator)
			: base(matchedColumnNames, filterJoinGenerator) {
		}

		/// <summary>
		/// Only order results are reachable from parcel districts.
		/// </summary>
		protected override void AddJoinForResultType(AuskunftResultType searchType, Query query) {
			if (searchType != AuskunftResultType.Auftrag) {
				return;
			}
			// A district leads to every order linked to it through GBAuftragGemarkung.
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.Join("GBAuftragGemarkung", "GBAuftragGemarkung.#Gemarkung", "GBGemarkung.ID")
				.Join("GBAuftrag", j => j.On("GBAuftrag.ID", "GBAuftragGemarkung.#Auftrag"));
		}

		protected override void AddWhereForResultType(AuskunftResultType searchType, Query query) {
			queryFilterGenerator.AddQueryFilters(query, "GBAuftrag");
		}

	}
}
