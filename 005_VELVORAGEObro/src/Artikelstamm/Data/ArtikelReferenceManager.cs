/*
 * Checks where an artikel is still referenced and empties the artikel link table, using SQL run
 * through the injected IDbConnector.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Collections.Generic;
using System.Data.OleDb;

namespace VELVORA.GEObüro.Artikelstamm.Data
{
	public class ArtikelReferenceManager
	{
		private readonly IDbConnector connector;

		public ArtikelReferenceManager(IDbConnector connector)
		{
			this.connector = connector;
		}

		/// <summary>
		/// Runs one UNION query that counts rows in GBArtikelstammLinks, as main or sub artikel,
		/// and in GBRechnungsdatenArtikelstamm. It yields the names of the tables whose count is
		/// above zero. Being an iterator, it queries only when enumerated. Example: two link rows
		/// and no invoice rows yield just "GBArtikelstammLinks".
		/// </summary>
		public IEnumerable<string> GetRelationsForArtikel(int artikelId)
		{
			string sql = string.Format(@"
				select 'GBArtikelstammLinks', COUNT(GBArtikelstammLinks.#Artikelstamm) 
				from GBArtikelstammLinks where GBArtikelstammLinks.#Artikelstamm = {0} OR GBArtikelstammLinks.#Artikelstamm#Unter = {0}
				union
				select 'GBRechnungsdatenArtikelstamm', COUNT(GBRechnungsdatenArtikelstamm.#Artikelstamm) 
				from GBRechnungsdatenArtikelstamm where GBRechnungsdatenArtikelstamm.#Artikelstamm = {0};
			", artikelId);

			var dataTable = new System.Data.DataTable();
			using (OleDbDataAdapter adapter = connector.CreateDataAdapter(sql))
			{
				adapter.Fill(dataTable);
			}

			foreach (System.Data.DataRow entry in dataTable.Rows)
			{
				if((int)entry[1] > 0)
				{
					yield return entry[0] as string;

				}
			}
		}

		/// <summary>
		/// Deletes every row of GBArtikelstammLinks for all artikel, with no filter.
		/// </summary>
		public void ClearArtikelstammLinks ()
		{
			string sql = "Delete From GBArtikelstammLinks";
			var command = connector.CreateCommand(sql);
			command.ExecuteNonQuery();

		}
		
	}
}
