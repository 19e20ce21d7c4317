/*
 * Routes full-text matches in GBVorgang to order, address, Vorgang or Rechnung results. Each path
 * first joins GBVorgang on the match ID and then follows one key. That key is #Auftrag to reach
 * the order, #Adresse to reach the address, or GBRechnung.#Vorgang back to its invoices. No query
 * filters are added for any result type.
 */
using System.Collections.Generic;
using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts {
    
    /// <summary>
    /// Helper class to insert the results of the search (in table GBVorgang) in the result table during a FTS search.
    /// </summary>
    class GBVorgangInsert : AuskunftInsert {

		protected override string TableName => "GBVorgang";

		public GBVorgangInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator filterJoinGenerator)
			: base(matchedColumnNames, filterJoinGenerator) {
		}

		/// <summary>
		/// Result types outside these four leave the query unchanged.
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
		/// Inner join: a Vorgang with two invoices gives two rows, and one with no invoice gives
		/// none.
		/// </summary>
		private void AddJoinForSearchRechnung(Query query) {
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.Join("GBRechnung", "GBRechnung.#Vorgang", "GBVorgang.ID");
		}
		/// <summary>
		/// Vorgang results need only the matched row itself.
		/// </summary>
		private void AddJoinForSearchVorgang(Query query) {
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"));
		}

		/// <summary>
		/// Vorgang rows whose #Adresse finds no GBAdresse row are dropped.
		/// </summary>
		private void AddJoinForSearchAdresse(Query query) {
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.Join("GBAdresse", "GBAdresse.ID", "GBVorgang.#Adresse");
		}

		/// <summary>
		/// Joins the order through GBVorgang.#Auftrag as an inner join, so Vorgang rows without a
		/// matching order drop out.
		/// </summary>
		private void AddJoinForSearchAuftrag(Query query) {
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.Join("GBAuftrag", j => j.On("GBAuftrag.ID", "GBVorgang.#Auftrag"));
		}

		protected override void AddWhereForResultType(AuskunftResultType searchType, Query query) {
		}
	}
}
