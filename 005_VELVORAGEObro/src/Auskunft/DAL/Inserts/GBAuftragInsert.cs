/*
 * Maps full-text matches in GBAuftrag to four result types: orders, addresses, Vorgang and
 * Rechnung. For orders and addresses the match ID is joined to GBAuftrag.ID. For Vorgang and
 * Rechnung the match ID is compared with GBVorgang.#Auftrag instead, so the walk starts at the
 * order's Vorgang rows. AddWhereForResultType adds filters for the table each path ends at, and
 * adds none for orders.
 */
using System.Collections.Generic;
using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts {
    
    /// <summary>
    /// Helper class to insert the results of the search (in table GBAuftrag) in the result table during a FTS search.
    /// </summary>
    class GBAuftragInsert : AuskunftInsert {

		protected override string TableName => "GBAuftrag";

		public GBAuftragInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator filterJoinGenerator)
            : base(matchedColumnNames, filterJoinGenerator) {
		}

		/// <summary>
		/// Types not listed here get no joins.
		/// </summary>
		protected override void AddJoinForResultType(AuskunftResultType searchType, Query query) {
			switch (searchType) {
				case AuskunftResultType.Auftrag:
					AddJoinForSearchAuftrag(query);
					break;
				case AuskunftResultType.Adresse:
					AddJoinForSearchAdresse(query);
					break;
				case AuskunftResultType.Vorgang:
					AddJoinForSearchVorgang(query);
					break;
				case AuskunftResultType.Rechnung:
					AddJoinForSearchRechnung(query);
					break;
			}
		}

		/// <summary>
		/// Goes from the order to its Vorgang rows and then to their Rechnung rows. A Vorgang
		/// without any Rechnung is dropped by the inner join.
		/// </summary>
		private void AddJoinForSearchRechnung(Query query) {
			query
				.Join("GBVorgang", j => j.On("GBVorgang.#Auftrag", TableNameFTSMatches + ".ID"))
				.Join("GBRechnung", "GBRechnung.#Vorgang", "GBVorgang.ID");
		}

		/// <summary>
		/// The left join to GBAuftrag keeps Vorgang rows even where no GBAuftrag row matches.
		/// </summary>
		private void AddJoinForSearchVorgang(Query query) {
			query
				.Join("GBVorgang", j => j.On("GBVorgang.#Auftrag", TableNameFTSMatches + ".ID"))
				.LeftJoin("GBAuftrag", "GBAuftrag.ID", "GBVorgang.#Auftrag");
		}

		/// <summary>
		/// Goes from the order through the GBAuftragAdresse link to GBAdresse, giving one row per
		/// linked address.
		/// </summary>
		private void AddJoinForSearchAdresse(Query query) {
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.Join("GBAuftragAdresse", "GBAuftragAdresse.#Auftrag", "GBAuftrag.ID")
				.Join("GBAdresse", "GBAdresse.ID", "GBAuftragAdresse.#Adresse");
		}

		/// <summary>
		/// Order results need only the matched order row itself.
		/// </summary>
		private void AddJoinForSearchAuftrag(Query query) {
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"));
		}

		/// <summary>
		/// Auftrag has no case here, so order results get no extra filters.
		/// </summary>
		protected override void AddWhereForResultType(AuskunftResultType searchType, Query query) {
			switch (searchType) {
				case AuskunftResultType.Vorgang:
					queryFilterGenerator.AddQueryFilters(query, "GBVorgang");
					break;
				case AuskunftResultType.Rechnung:
					queryFilterGenerator.AddQueryFilters(query, "GBRechnung");
					break;
				case AuskunftResultType.Adresse:
					queryFilterGenerator.AddQueryFilters(query, "GBAdresse");
					break;
			}
		}
	}
}
