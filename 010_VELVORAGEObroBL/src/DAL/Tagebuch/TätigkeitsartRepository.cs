/*
 * Answers questions about activity types in GBTätigkeitsart. Some are answered by one SQL query
 * per call, others from a Tätigkeitsarten collection loaded through the connector. IsInfo keeps a
 * cached list of the IDs whose info column is 1. That list is rebuilt when the collection's table
 * is empty, after Invalidate, or after the collection raises Loaded, which clears the list and
 * marks it invalid. GetAußenTätigkeitsartenIds calls Load before filtering on aussen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.Queries;

namespace VELVORA.GEObüro.DAL.Tagebuch
{
	public class TätigkeitsartRepository
	{
		private readonly IDbConnector connector;
		private Tätigkeitsarten tätigkeitsarten;
		/// <summary>
		/// True only while infoTätigkeitsarten matches the loaded collection.
		/// </summary>
		private bool tätigkeitsartValid;
		private List<int> infoTätigkeitsarten = new List<int>();
		public TätigkeitsartRepository(IDbConnector connector)
		{
			this.connector = connector;
			tätigkeitsarten = new Tätigkeitsarten(connector);
			tätigkeitsarten.Loaded += Tätigkeitsarten_Loaded_SetRebuildInfoTätigkeitsartenList;
		}

		/// <summary>
		/// Every load of the activity types empties the cached info IDs and marks them for a rebuild.
		/// </summary>
		private void Tätigkeitsarten_Loaded_SetRebuildInfoTätigkeitsartenList(object sender, EventArgs e)
		{
			infoTätigkeitsarten.Clear();
			tätigkeitsartValid = false;
		}

		public bool SperreIgnorrieren(int id)
		{
			var sql = $@"
select SperreIgnorieren
from GBTätigkeitsart
where ID={id}";
			return connector.ExecuteScalar<bool>(sql);
		}
		
		/// <summary>
		/// Gibt die IDs der Tätigkeitsarten die für diesen Auftrag ausgeblendet werden sollen
		/// </summary>
		public List<int> GetHiddenTätigkeitsartenFor(int auftragId)
		{
			// DISTINCT removes duplicates when an activity type is linked to the order type more
			// than once; an order with no links gives an empty list.
			var sql = $@"
SELECT DISTINCT #Tätigkeitsart
FROM GBAuftragsartTätigkeitsart
JOIN GBAuftrag ON GBAuftrag.#Auftragsart=GBAuftragsartTätigkeitsart.#Auftragsart
WHERE GBAuftrag.ID={auftragId}";
			return GetIDs(sql);
		}
		
		private List<int> GetIDs(string idQuery)
		{
			using (OleDbCommand command = connector.CreateCommand(idQuery))
			{

				using (OleDbDataReader reader = command.ExecuteReader())
				{
					var result = new List<int>();
					while (reader.Read())
					{
						// The cast expects the first column to be an int.
						result.Add((int)reader[0]);
					}
					return result;
				}
			}
		}

		public List<int> GetAußenTätigkeitsartenIds()
		{
			LoadTätigkeitsarten();
			return tätigkeitsarten.GetTätigkeitsarten()
				.Where(o=>o.aussen)
				.Select(o=>o.Id)
				.ToList();
		}

		public bool ExistAuftragsBezogen(int tätigkeitsartId)
		{
			var sql = $@"
SELECT auftragsbezogen
FROM GBTätigkeitsart
WHERE ID = {tätigkeitsartId}";

			return connector.ExecuteScalar<bool>(sql);
		}

		public bool ExistAußen(params int[] tätigkeitsartId)
		{
			string ids = string.Join(",", tätigkeitsartId);
			// Casting the bit to int allows MAX, and casting back gives true when at least one
			// listed type has aussen set. Example: ids 3 and 7 become "IN (3,7)".
			string sql = $@"
SELECT CAST(MAX(CAST(aussen as INT)) AS BIT)
FROM GBTätigkeitsart
WHERE ID IN ({ids})";

			return connector.ExecuteScalar<bool>(sql);
		}
		
		public void Invalidate()
		{
			tätigkeitsartValid = false;
		}

		public bool IsInfo(int tätigkeitsartId)
		{
			// The list is rebuilt only when the collection has no rows or the cache is marked
			// invalid; otherwise the cached IDs are used as they are.
			if (!AreTätigkeitsartenLoaded() || !tätigkeitsartValid)
			{
				InitInfoTätigkeitsarten(infoTätigkeitsarten);
			}

			return IsInfoTätigkeitsart(tätigkeitsartId);
		}
		/// <summary>
		/// prüft ob die Tätigkeitsart eine Info ist
		/// </summary>
		private bool IsInfoTätigkeitsart(int tätigkeitsartId)
		{
			return infoTätigkeitsarten.Contains(tätigkeitsartId);
		}
		private void InitInfoTätigkeitsarten(List<int> ids)
		{
			// Load can raise Loaded, which clears the list and sets the flag to false. Filling and
			// setting the flag to true come afterwards, so the rebuilt list still stands.
			ids.Clear();
			LoadTätigkeitsarten();
			FillInfoTätigkeitsarten(ids);

			tätigkeitsartValid = true;
		}
		private void FillInfoTätigkeitsarten(List<int> ids)
		{
			// The filter uses the info column name defined by GBTagezeile and keeps only rows
			// where it equals 1.
			var dataRows = tätigkeitsarten.DataTable.Select(GBTagezeile.InfoColumn + "=1");
			foreach (DataRow row in dataRows)
			{
				var id = (int)row["ID"];
				ids.Add(id);
			}
		}

		/// <summary>
		/// Lädt die Tätigkeitsarten falls nötig.
		/// </summary>
		private void LoadTätigkeitsarten()
		{
			tätigkeitsarten.Load();
		}

		private bool AreTätigkeitsartenLoaded()
		{
			return tätigkeitsarten.DataTable != null && tätigkeitsarten.DataTable.Rows.Count > 0;
		}
	}
}
