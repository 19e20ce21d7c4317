/*
 * Caches article master rows in one DataTable, indexed by GUID in a dictionary. The table and the
 * index must stay in step. Load resets both, then fills them with the Standard module's articles
 * plus the articles of one Ansatz and their linked sub-articles. GetDataRow serves lookups from
 * the index and loads missing rows on demand through LoadRows. When needed, it first inserts a
 * link row via CreateRow. LoadRows appends rows with FillTable and indexes only the rows that are
 * new.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

using VELVORA.Core.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Abrechnungsmodule.Data {
  public class ArtikelstammLoader {

    #region private fields

    /// <summary>
    /// Maps each GUID to the first loaded row with that GUID. Duplicates from the union queries
    /// keep that first row.
    /// </summary>
    private Dictionary<Guid, DataRow> dictIdGuid = new Dictionary<Guid, DataRow>();
    private readonly DataTable table = new DataTable();

    #endregion

    public void Load(int ansatzID)
    {
      // The table and the index are emptied together, so rows from a previous Ansatz never remain.
      table.Clear();
      dictIdGuid.Clear();
      table.AcceptChanges();

      // An ansatzID of -1 leaves the loader empty; rows are then loaded on demand by GetDataRow.
      if (ansatzID != -1)
      {
        string select = @"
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
        // ansatzID fills both {0} placeholders: one for the articles of the Ansatz, one for their
        // linked sub-articles.
        select = string.Format(select, ansatzID);
        FillTable(select);

        //init dictionaries
        foreach (var artikelstammRow in table.Rows) {
          AddRowToIndex(artikelstammRow as DataRow);
        }
      }
    }

    #region private methods

    private void AddRowToIndex(DataRow row) {
      // The GUID column must hold a Guid; a DBNull value makes the unboxing throw.
      var guid = (Guid)row["GUID"];
      if (!dictIdGuid.ContainsKey(guid)) {
        dictIdGuid.Add(guid, row);
      }
    }

    private void FillTable(string select)
    {
      using (OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(select))
      {
        // Fill appends to the rows already in the table, and LoadRows relies on this to find the
        // new ones.
        da.Fill(table);
      }
    }

    /// <summary>
    /// Looks up the article by GUID. If it is missing, loads the owner and its linked sub-articles
    /// once. If it is still missing, links the article under the owner and loads it. If that loads
    /// nothing, throws ArtikelNotFoundException.
    /// </summary>
    public DataRow GetDataRow(Guid ownerGuid,  Guid guid) {
      var row = GetDataRow(guid);
      if (row == null) {
        if (!IsLoaded(ownerGuid)) {
          LoadRows(ownerGuid);
          row = GetDataRow(guid);
        }
        if (row == null) {
          var rows = CreateRow(ownerGuid, guid);
          if (rows.Length == 0)
            throw new ArtikelNotFoundException(string.Format(ml.ml_string(4503, "Der Artikel mit der GUID '{0}' existiert nicht in der Datenbank und kann somit nicht geladen werden.\r\nBitte importieren Sie die XML-Datei in der der Artikel enthalten ist oder legen Sie diesen an.\r\n\r\nDer Artikel/Leistung wird übersprungen."), guid), guid);

          row = GetDataRow(guid);
        }
      }

      return row;
    }

    private DataRow[] CreateRow(Guid ownerGuid, Guid guid) {
      if (ownerGuid != guid) {
        // The cross join of two single-ID subqueries inserts a link only when both GUIDs exist in
        // GBArtikelstamm. Otherwise nothing is inserted and LoadRows returns no rows.
        string linkInsert = @"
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

        var insertCommand = GBDB.Instance.CreateCommand(linkInsert);

        // The owner GUID binds to the first ?, the sub-article GUID to the second.
        insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(ownerGuid));
        insertCommand.Parameters.Add(GBDB.Instance.CreateParameter(guid));

        insertCommand.ExecuteNonQuery();
      }

      return LoadRows(guid);
    }

    private DataRow[] LoadRows(Guid guid) {
      //load rows
      string select = $@"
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

      // Rows added by this Fill start at rowCount, and only these are returned and indexed.
      // Example: 10 rows before and 13 after give rows 10 to 12.
      int rowCount = table.Rows.Count;
      FillTable(select);

      var rows = new DataRow[table.Rows.Count - rowCount];
      if (table.Rows.Count > rowCount) {
        for (int i = rowCount; i < table.Rows.Count; i++) {
          rows[i - rowCount] = table.Rows[i];
        }

        foreach (var artikelstammRow in rows) {
          AddRowToIndex(artikelstammRow);
        }
      }

      return rows;
    }

    /// <summary>
    /// Returns null when the GUID is not in the index.
    /// </summary>
    private DataRow GetDataRow(Guid guid) {
      DataRow row;
      dictIdGuid.TryGetValue(guid, out row);

      return row;
    }

    private bool IsLoaded(Guid guid) {
      return dictIdGuid.ContainsKey(guid);
    }

    

    #endregion

  }
}
