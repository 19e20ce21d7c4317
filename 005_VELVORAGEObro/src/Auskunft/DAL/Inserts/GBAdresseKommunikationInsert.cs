/*
 * Extends full-text matches in GBAdresseKommunikation with the joins and filters needed to reach
 * address or order results. AddJoinForResultType picks a join chain by result type, starting from
 * the match table's ID. AddWhereForResultType then adds filters for the tables that chain brings
 * in.
 */
using System.Collections.Generic;
using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts {
    
    /// <summary>
    /// Helper class to insert the results of the search (in table GBAdresseKommunikation) in the result table during a FTS search.
    /// </summary>
    class GBAdresseKommunikationInsert : AuskunftInsert {

		protected override string TableName => "GBAdresseKommunikation";

		public GBAdresseKommunikationInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator filterJoinGenerator)
			: base(matchedColumnNames, filterJoinGenerator) {
		}

		/// <summary>
		/// Result types other than Auftrag or Adresse leave the query unchanged.
		/// </summary>
		protected override void AddJoinForResultType(AuskunftResultType searchType, Query query) {
			switch (searchType) {
				case AuskunftResultType.Auftrag:
					AddJoinForSearchAuftrag(query);
					break;
				case AuskunftResultType.Adresse:
					AddJoinForSearchAdresse(query);
					break;
			}
		}

		/// <summary>
		/// The match ID is the communication row's own ID, and the address is reached through its
		/// #Adresse column.
		/// </summary>
		private void AddJoinForSearchAdresse(Query query) {
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.Join("GBAdresse", "GBAdresse.ID", "GBAdresseKommunikation.#Adresse");
		}

		/// <summary>
		/// Starts like the address path, then goes from the address through the GBAuftragAdresse
		/// link to GBAuftrag. An address linked to two orders yields two rows, and an address with
		/// no order is dropped by the inner joins.
		/// </summary>
		private void AddJoinForSearchAuftrag(Query query) {
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.Join("GBAdresse", "GBAdresse.ID", "GBAdresseKommunikation.#Adresse")
				.Join("GBAuftragAdresse", "GBAuftragAdresse.#Adresse", "GBAdresse.ID")
				.Join("GBAuftrag", "GBAuftrag.ID", "GBAuftragAdresse.#Auftrag");
		}

		/// <summary>
		/// GBAdresse filters are added for every result type. GBAuftrag filters are added only for
		/// Auftrag, the one path that joins that table.
		/// </summary>
		protected override void AddWhereForResultType(AuskunftResultType searchType, Query query) {
			queryFilterGenerator.AddQueryFilters(query, "GBAdresse");
			if (searchType == AuskunftResultType.Auftrag)
				queryFilterGenerator.AddQueryFilters(query, "GBAuftrag");
		}

	}

}
