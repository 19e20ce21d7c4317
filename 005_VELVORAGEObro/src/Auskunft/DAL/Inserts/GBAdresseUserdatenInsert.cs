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
			// Match ids are matched against the _#Adresse column, the key of the user data.
			query
				.Join(TableName, j => j.On(TableName + "._#Adresse", TableNameFTSMatches + ".ID"))
				.Join("GBAdresse", "GBAdresse.ID", TableName + "._#Adresse");
		}

		/// <summary>
		/// This path reaches the order through the GBAuftragAdresse link table.
		/// </summary>
		private void AddJoinForSearchAuftrag(Query query) {
			query
				.Join(TableName, j => j.On(TableName + "._#Adresse", TableNameFTSMatches + ".ID"))
				.Join("GBAuftragAdresse", "GBAuftragAdresse.#Adresse", TableName + "._#Adresse")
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
