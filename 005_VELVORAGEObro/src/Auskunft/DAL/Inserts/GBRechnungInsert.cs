/*
 * Links full-text matches in GBRechnung to invoice or order results by joining the match ID to
 * GBRechnung.ID. Both paths reach GBVorgang through #Vorgang. Filters always target GBVorgang.
 */
using System.Collections.Generic;
using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts {

    /// <summary>
    /// Helper class to insert the results of the search (in table GBRechnung) in the result table during a FTS search.
    /// </summary>
    class GBRechnungInsert : AuskunftInsert {

		protected override string TableName => "GBRechnung";

		public GBRechnungInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator filterJoinGenerator)
			: base(matchedColumnNames, filterJoinGenerator) {
		}

		protected override void AddJoinForResultType(AuskunftResultType searchType, Query query) {
			switch (searchType) {
				case AuskunftResultType.Auftrag:
					AddJoinForSearchAuftrag(query);
					break;
				case AuskunftResultType.Rechnung:
					AddJoinForSearchRechnung(query);
					break;
			}
		}

		/// <summary>
		/// The left join keeps an invoice whose #Vorgang finds no GBVorgang row.
		/// </summary>
		private void AddJoinForSearchRechnung(Query query) {
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.LeftJoin("GBVorgang", "GBVorgang.ID", "GBRechnung.#Vorgang");
		}

		/// <summary>
		/// Here GBVorgang is inner-joined, so invoices without a Vorgang drop out, while the order
		/// is left-joined from the Vorgang.
		/// </summary>
		private void AddJoinForSearchAuftrag(Query query) {
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.Join("GBVorgang", "GBVorgang.ID", "GBRechnung.#Vorgang")
				.LeftJoin("GBAuftrag", "GBAuftrag.ID", "GBVorgang.#Auftrag");
		}

		/// <summary>
		/// GBVorgang filters are added for every result type, including types that add no joins.
		/// </summary>
		protected override void AddWhereForResultType(AuskunftResultType searchType, Query query) {
			queryFilterGenerator.AddQueryFilters(query, "GBVorgang");
		}

	}

}
