/*
 * Connects full-text matches in GBAuftragGemarkung, whose rows carry a #Auftrag key, to order or
 * address results. The match ID is joined to the table's own ID. From there the code joins either
 * the order directly or the order's addresses through GBAuftragAdresse. AddWhereForResultType adds
 * filters for the table the chosen join path ends at.
 */
using System.Collections.Generic;
using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts {

    /// <summary>
    /// Helper class to insert the results of the search (in table GBAuftragGemarkung) in the result table during a FTS search.
    /// </summary>
    class GBAuftragGemarkungInsert : AuskunftInsert {

		protected override string TableName => "GBAuftragGemarkung";

		public GBAuftragGemarkungInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator filterJoinGenerator)
			: base(matchedColumnNames, filterJoinGenerator) {
		}

		/// <summary>
		/// Only Auftrag and Adresse get joins; any other type leaves the query as it is.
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
		/// Reaches addresses through GBAuftragAdresse on #Auftrag. A Gemarkung row whose order has
		/// two addresses produces two address rows, and orders without addresses drop out through
		/// the inner joins.
		/// </summary>
		private void AddJoinForSearchAdresse(Query query) {
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.Join("GBAuftragAdresse", "GBAuftragAdresse.#Auftrag", "GBAuftragGemarkung.#Auftrag")
				.Join("GBAdresse", "GBAdresse.ID", "GBAuftragAdresse.#Adresse");
		}

		/// <summary>
		/// Direct path: each matched row joins exactly the one order named in its #Auftrag.
		/// </summary>
		private void AddJoinForSearchAuftrag(Query query) {
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.Join("GBAuftrag", j => j.On("GBAuftrag.ID", "GBAuftragGemarkung.#Auftrag"));
		}

		/// <summary>
		/// The filter table matches the join path: GBAuftrag for orders and GBAdresse for
		/// addresses. Other types get no filters.
		/// </summary>
		protected override void AddWhereForResultType(AuskunftResultType searchType, Query query) {
			switch(searchType) {
				case AuskunftResultType.Auftrag:
					queryFilterGenerator.AddQueryFilters(query, "GBAuftrag");
					break;
				case AuskunftResultType.Adresse:
					queryFilterGenerator.AddQueryFilters(query, "GBAdresse");
					break;
			}
			
		}

	}

}
