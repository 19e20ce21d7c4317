/*
 * Supplies the joins and filters that lead from full-text matches in GBAdresse to the result
 * tables. Each join path first matches the match table's ID to GBAdresse.ID, then follows foreign
 * keys to the result type's table. Filters are then applied to the joined GBVorgang or GBAuftrag
 * columns.
 */
using VELVORA.GEObüro.Forms;
using SqlKata;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Auskunft.DAL.Inserts
{
	internal class GBAdresseInsert : AuskunftInsert
	{
        protected override string TableName
        {
            get { return "GBAdresse"; }
        }

        public GBAdresseInsert(IEnumerable<string> matchedColumnNames, QueryFilterGenerator queryFilterGenerator) : base(matchedColumnNames, queryFilterGenerator)
        {
		}

		protected override void AddJoinForResultType(AuskunftResultType searchType, Query query)
		{
			switch(searchType)
			{
				case AuskunftResultType.Rechnung:
					AddJoinForSearchRechnung(query);
					break;

				case AuskunftResultType.Vorgang:
					AddJoinForSearchVorgang(query);
					break;

				case AuskunftResultType.Adresse:
                    AddJoinForSearchAdresse(query);
                    break;
				case AuskunftResultType.Auftrag:
					AddJoinSearchAuftrag(query);
					break;
			}
		}

		/// <summary>
		/// The chain runs from match to address, to each process with that address, to each invoice
		/// of that process, so one matching address yields one row per invoice.
		/// </summary>
		private void AddJoinForSearchRechnung(Query query)
		{
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.Join("GBVorgang", "GBVorgang.#Adresse", "GBAdresse.ID")
				.Join("GBRechnung", "GBRechnung.#Vorgang", "GBVorgang.ID");
		}

		private void AddJoinForSearchVorgang(Query query)
		{
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.Join("GBVorgang", "GBVorgang.#Adresse", "GBAdresse.ID");
        }

        private void AddJoinForSearchAdresse(Query query)
        {
            query
                .Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"));
        }

        /// <summary>
        /// Addresses reach orders through the link table GBAuftragAdresse, so an address linked to
        /// two orders produces two rows.
        /// </summary>
        private void AddJoinSearchAuftrag(Query query)
		{
			query
				.Join(TableName, j => j.On(TableName + ".ID", TableNameFTSMatches + ".ID"))
				.Join("GBAuftragAdresse", "GBAuftragAdresse.#Adresse", "GBAdresse.ID")
				.Join("GBAuftrag", "GBAuftragAdresse.#Auftrag", "GBAuftrag.ID");
		}

		/// <summary>
		/// Vorgang and Rechnung share the GBVorgang filters because both join paths pass through
		/// GBVorgang; result type Adresse gets no filters here.
		/// </summary>
		protected override void AddWhereForResultType(AuskunftResultType searchType, Query query)
		{
			switch (searchType)
			{
				case AuskunftResultType.Vorgang:
				case AuskunftResultType.Rechnung:
					queryFilterGenerator.AddQueryFilters(query, "GBVorgang");
					break;
				case AuskunftResultType.Auftrag:
					queryFilterGenerator.AddQueryFilters(query, "GBAuftrag");
					break;
			}
		}
	}
}
