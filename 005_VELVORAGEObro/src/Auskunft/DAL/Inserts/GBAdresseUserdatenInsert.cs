using System.Collections.Generic;
using SqlKata;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts {
    
    /// <summary>
    /// Helper class to insert the results of the search (in table GBAdresseUserdaten) in the result table during a FTS search.
    /// </summary>
    class GBAdresseUserdatenInsert : AuskunftInsert {

		protected override string TableName => "GBAdresseUserdaten";

		public GBAdresseUserdatenInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator filterJoinGenerator)
			: base(matchedColumnNames, filterJoinGenerator) {
		}

		/// <summary>
		/// Only order and address results are reachable from user data; other result types add no
		/// join.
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

		private void AddJoinForSearchAdresse(Query query) {
			// Match ids are matched against the #Adresse column of the user data, not its ID.
			query
				.Join(TableName, j => j.On(TableName + ".#Adresse", TableNameFTSMatches + ".ID"))
				.Join("GBAdresse", "GBAdresse.ID", "GBAuftragAdresse.#Adresse");
		}

		/// <summary>
		/// This path references GBAuftragAdresse in its join condition without joining that table
		/// itself.
		/// </summary>
		private void AddJoinForSearchAuftrag(Query query) {
			query
				.Join(TableName, j => j.On(TableName + ".#Adresse", TableNameFTSMatches + ".ID"))
				.Join("GBAuftrag", "GBAuftrag.ID", "GBAuftragAdresse.#Auftrag");
		}

		/// <summary>
		/// Each result type filters only on the table its own join path ends at.
		/// </summary>
		protected override void AddWhereForResultType(AuskunftResultType searchType, Query query) {
			switch (searchType) {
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
