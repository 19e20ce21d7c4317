using System.Collections.Generic;
using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts {
    
    /// <summary>
    /// Helper class to insert the results of the search (in table GBAuftragsart) in the result table during a FTS search.
    /// </summary>
    class GBAuftragsartInsert : AuskunftInsert {

		protected override string TableName => "GBAuftragsart";

		// Keine TopLimits für Auftragsart, halt geringe Anzahl an Datensätzen. Auftrag Top-Limit greift danach.
		protected override bool IncludeTopLimit => false;

		public GBAuftragsartInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator filterJoinGenerator)
			: base(matchedColumnNames, filterJoinGenerator) {
		}

		/// <summary>
		/// Only order results are reachable from an order type.
		/// </summary>
		protected override void AddJoinForResultType(AuskunftResultType searchType, Query query) {
			if (searchType != AuskunftResultType.Auftrag) {
				return;
			}
			// Results are restricted to orders already present in the order result table, so that
			// table must be filled before this insert runs.
			var nameTableSearchResults = GetTableNameResults(AuskunftResultType.Auftrag);
			// Match ids are order-type ids, compared with each order's #Auftragsart.
			query
				.Join("GBAuftrag", j => j.On("GBAuftrag.#Auftragsart", TableNameFTSMatches + ".ID"))
				.Join(nameTableSearchResults + " AS foundData", j => j.On("foundData.ID", "GBAuftrag.ID"));
		}

		protected override void AddWhereForResultType(AuskunftResultType searchType, Query query) {

		}
	}

}
