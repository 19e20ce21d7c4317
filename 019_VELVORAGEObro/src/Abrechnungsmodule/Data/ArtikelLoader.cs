/*
 * Caches article master rows in one DataTable and indexes them by GUID. Load fills the cache for
 * one billing data ID: articles of the module named 'Standard', articles assigned to the data set,
 * and their linked sub-articles. GetDataRow answers from the index first. On a miss it loads the
 * owner article and its sub-articles, and if the row is still missing it links the article under
 * the owner and loads it. It throws ArtikelNotFoundException when no such article exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VELVORA.Core.Collections;
using VELVORA.Core.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.ML;
using NLog;
using SqlKata;

namespace VELVORA.GEObüro.Abrechnungsmodule.Data
{
	public class ArtikelNotFoundException : Exception
	{
		/// <summary>
		/// The GUID that could not be found, so the caller can report or skip it.
		/// </summary>
		public Guid ArtikelGuid { get; set; }

		public ArtikelNotFoundException(string message, Guid artikelGuid) : base(message)
		{
			ArtikelGuid = artikelGuid;
		}
	}

	public class ArtikelstammLoader
	{
		/// <summary>
		/// The first row for a GUID wins, because the UNION ALL queries can return the same article
		/// more than once.
		/// </summary>
		private Dictionary<Guid, System.Data.DataRow> dictIdGuid = new Dictionary<Guid, System.Data.DataRow>();
		private readonly DataTable table = new DataTable();

		public void Load(int ansatzID)
		{
			// Clearing the table and then accepting changes resets both the rows and the index
			// before a reload.
			table.Clear();
			dictIdGuid.Clear();
			table.AcceptChanges();
			// An ansatzID of -1 leaves the cache empty, so every later lookup goes through the
			// on-demand path.
			if (ansatzID != -1)
			{
				var sql = @"
SELECT a.*
, CASE WHEN GBErlöskonto.Buchungsart IS NOT NULL 
THEN GBErlöskonto.Buchungsart
ELSE GBRechnungsmodul.Buchungsart END AS Buchungsart

FROM (
SELECT GBArtikelstamm.*
FROM GBRechnungsmodul
JOIN GBArtikelstamm on GBArtikelstamm.#rechnungsmodul=GBRechnungsmodul.ID
WHERE GBRechnungsmodul.Name='Standard'

union ALL

SELECT GBArtikelstamm.*
FROM GBRechnungsdatenArtikelstamm
JOIN GBArtikelstamm ON GBArtikelstamm.ID=GBRechnungsdatenArtikelstamm.#Artikelstamm
WHERE GBRechnungsdatenArtikelstamm.#Rechnungsdaten={0}

union ALL

SELECT GBArtikelstamm.*
FROM GBRechnungsdatenArtikelstamm
left join GBArtikelstammLinks ON GBArtikelstammLinks.#Artikelstamm = GBRechnungsdatenArtikelstamm.#Artikelstamm
JOIN GBArtikelstamm ON GBArtikelstamm.ID=GBArtikelstammLinks.#Artikelstamm#Unter
WHERE GBRechnungsdatenArtikelstamm.#Rechnungsdaten={0}
) a
LEFT JOIN GBErlöskonto on GBErlöskonto.GUID=a.#Erlöskonto 
JOIN GBRechnungsmodul ON GBRechnungsmodul.ID=a.#Rechnungsmodul;
";
				// Both {0} placeholders receive the same ID.
				sql = string.Format(sql, ansatzID);
				FillTable(sql);

				foreach (System.Data.DataRow row in table.Rows)
				{
					AddRowToIndex(row);
				}
			}
		}

		private void AddRowToIndex(System.Data.DataRow row)
		{
			// The cast requires a non-null Guid value in the GUID column; DBNull would throw
			// InvalidCastException.
			Guid guid = (Guid)row["GUID"];
			if (!dictIdGuid.ContainsKey(guid))
			{
				dictIdGuid.Add(guid, row);
			}
		}

		private void FillTable(string select)
		{
            using (var adapter = GBDB.Instance.CreateDataAdapter(select))
            {
				adapter.Fill(table);
			}
		}

		public System.Data.DataRow GetDataRow(Guid ownerGuid, Guid guid)
		{
			System.Data.DataRow row = GetDataRow(guid);
			if (row == null)
			{
				// The owner is loaded only if it is not indexed yet. If it is already present, the
				// code goes straight to creating the link.
				if (!IsLoaded(ownerGuid))
				{
					LoadRows(ownerGuid);
					row = GetDataRow(guid);
				}
				if (row == null)
				{
					var dataRows = CreateRow(ownerGuid, guid);
					// An empty result means no article with this GUID exists, even after the link
					// insert.
					if (dataRows.Length == 0)
					{
						throw new ArtikelNotFoundException(string.Format(
							ml.ml_string(4503,
								"Der Artikel mit der GUID '{0}' existiert nicht in der Datenbank und kann somit nicht geladen werden.\r\n" +
								"Bitte importieren Sie die XML-Datei in der der Artikel enthalten ist oder legen Sie diesen an.\r\n\r\n" +
								"Der Artikel/Leistung wird übersprungen."),
							guid), guid);
					}

					row = GetDataRow(guid);
				}
			}
			return row;
		}

		private System.Data.DataRow[] CreateRow(Guid ownerGuid, Guid guid)
		{
			// When owner and article are the same, no link is inserted and the rows are only
			// loaded.
			if (ownerGuid != guid)
			{
				// The cross join of two single-ID subqueries inserts one link row when both GUIDs
				// exist, and none when either is missing.
				var command = @"
INSERT INTO GBArtikelstammLinks (#Artikelstamm,#Artikelstamm#Unter) 
select a.id, b.id
FROM 
(
SELECT ID 
FROM GBArtikelstamm 
WHERE Guid=?) a,
(
SELECT ID 
FROM GBArtikelstamm 
WHERE Guid=?) b
";
				var oleDbCommand = GBDB.Instance.CreateCommand(command);
				oleDbCommand.Parameters.Add(GBDB.Instance.CreateParameter(ownerGuid));
				oleDbCommand.Parameters.Add(GBDB.Instance.CreateParameter(guid));
				oleDbCommand.ExecuteNonQuery();
			}
			return LoadRows(guid);
		}

		private System.Data.DataRow[] LoadRows(Guid guid)
		{
			var com = $@"
SELECT a.*
, CASE WHEN GBErlöskonto.Buchungsart IS NOT NULL 
THEN GBErlöskonto.Buchungsart
ELSE GBRechnungsmodul.Buchungsart END AS Buchungsart

FROM (
SELECT GBArtikelstamm.*
FROM GBArtikelstamm
WHERE GBArtikelstamm.GUID='{guid}'

union ALL

SELECT GBArtikelstamm.*
FROM GBArtikelstamm b
left join GBArtikelstammLinks ON b.ID=GBArtikelstammLinks.#Artikelstamm
join GBArtikelstamm on GBArtikelstamm.ID=GBArtikelstammLinks.#Artikelstamm#unter
WHERE b.GUID='{guid}'
) a
LEFT JOIN GBErlöskonto on GBErlöskonto.GUID=a.#Erlöskonto 
JOIN GBRechnungsmodul ON GBRechnungsmodul.ID=a.#Rechnungsmodul;";

			// Rows appended by this fill are found by their position after the previous row count.
			// Only those rows are indexed and returned.
			int oldCount = table.Rows.Count;
			FillTable(com);

			// The array has length zero when the query added nothing.
			System.Data.DataRow[] rows = new System.Data.DataRow[table.Rows.Count - oldCount];
			if (table.Rows.Count > oldCount)
			{
				for (int i = oldCount; i < table.Rows.Count; i++)
				{
					rows[i - oldCount] = table.Rows[i];
				}
				foreach (System.Data.DataRow row in rows)
				{
					AddRowToIndex(row);
				}
			}
			return rows;
		}

		private System.Data.DataRow GetDataRow(Guid guid)
		{
			System.Data.DataRow row;
			dictIdGuid.TryGetValue(guid, out row);
			return row;
		}

		private bool IsLoaded(Guid guid)
		{
			return dictIdGuid.ContainsKey(guid);
		}
	}
}
