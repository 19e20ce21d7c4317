/*
 * Reads and writes the fields of DataRows that link an address type to either an order id or an
 * address id. FkAuftragOrAdresseIdFieldName picks which of the two columns is the foreign key, and
 * the other one becomes the group id, so it must be set before any fk or group member is used.
 * Type strings are space-separated short names. Setting the own or inherited types reorders them
 * by the lookup dictionary and then recomputes the combined column. Writes skip the assignment
 * when the cell already holds an equal value.
 */
using VELVORA.GEObüro.DAL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.AuftragAdresse.Dal
{
  public class AuftragAdresseRowAccessor
  {
    /// <summary>
    /// The repository is asked for the id-to-short-name map only on first use. Its enumeration
    /// order sets the order of every name list that GetKurznamenFor builds.
    /// </summary>
    private readonly Lazy<Dictionary<int, string>> adresstypIdToKurznameDictionary;

    private readonly string auftragIdColumnName = "#Auftrag";
    private readonly string adressIdColumnName = "#Adresse";
    private readonly string adresstypColumnName = "#Adresstyp";
    private readonly string bemerkungColumnName = "Bemerkung";

    public AuftragAdresseRowAccessor(AdresstypenRepository adresstypenRepository)
    {
      adresstypIdToKurznameDictionary = new Lazy<Dictionary<int, string>>(() => adresstypenRepository.GetAdresstypIdToKurznameDictionary());
    }

    public string FkAuftragOrAdresseIdFieldName { get; set; }

    /// <summary>
    /// Returns the id column that is not the foreign key. For example, fk "#Adresse" gives
    /// "#Auftrag". Any other fk value, including "#Auftrag" or null, gives "#Adresse".
    /// </summary>
    public string GroupIdFieldName
    {
      get
      {
        if(FkAuftragOrAdresseIdFieldName == adressIdColumnName)
        {
          return auftragIdColumnName;
        }
        return adressIdColumnName;
      }
    }

    public string GetFkDisplayName()
    {
      // Only leading and trailing '#' characters are removed, so "#Auftrag" becomes "Auftrag". A
      // null fk name throws here.
      return FkAuftragOrAdresseIdFieldName.Trim('#');
    }

    public string GetAdresstypenFromRow(DataRow row, bool original = false)
    {
      if(original)
      {
        return row["Adresstypen", DataRowVersion.Original] as string;
      }
      return row["Adresstypen"] as string;
    }

    public string GetAdresstypenGeerbtFromRow(DataRow row)
    {
      return row["GeerbteAdresstypen"] as string;
    }

    public string GetAdresstypenGesamtFromRow(DataRow row)
    {
      return row["GesamteAdresstypen"] as string;
    }

    public int GetForeignKeyIdFromRow(DataRow row)
    {
      // A DBNull cell fails the int? cast and is mapped to the sentinel -1.
      return (row[FkAuftragOrAdresseIdFieldName] as int?) ?? -1;
    }

    /// <summary>
    /// Added and detached rows have no Original version, and reading one would throw, so null is
    /// returned for them instead.
    /// </summary>
    public int? GetForeignKeyIdFromRowOriginal(DataRow row)
    {
      if(row.RowState == DataRowState.Detached)
      {
        return null;
      }
      if(row.RowState == DataRowState.Added)
      {
        return null;
      }
      return row[FkAuftragOrAdresseIdFieldName, DataRowVersion.Original] as int?;
    }

    public int GetGroupIdFromRow(DataRow row)
    {
      return (row[GroupIdFieldName] as int?) ?? -1;
    }

    public int GetAdresstypIdFromRow(DataRow row)
    {
      return (row[adresstypColumnName] as int?) ?? -1;
    }

    public int GetAdresseIdFromRow(DataRow row)
    {
      return (row[adressIdColumnName] as int?) ?? -1;
    }

    public void SetAdresstypenToRow(DataRow row, string adressTypen)
    {
      // Names missing from the lookup dictionary are dropped, and the rest follow dictionary
      // order. For example, "B X A" with {1:"A", 2:"B"} becomes "A B".
      var sortedAdresstypen = Sort(adressTypen);
      SetValue(row, "Adresstypen", sortedAdresstypen);
      UpdateAdresstypenGesamtRow(row);
    }

    public void SetAdresstypenGeerbtToRow(DataRow row, string adressTypen)
    {
      var sortedAdresstypen = Sort(adressTypen);
      SetValue(row, "GeerbteAdresstypen", sortedAdresstypen);
      UpdateAdresstypenGesamtRow(row);
    }

    private string Sort(string adressTypen)
    {
      // Null is passed through unchanged, so the column can be cleared.
      if(adressTypen == null)
      {
        return null;
      }

      string[] adresstypenKurznamen = SplitAdresstypenKurznamen(adressTypen);
      return GetKurznamenFor(adresstypenKurznamen);
    }

    private string[] SplitAdresstypenKurznamen(string adressTypen)
    {
      // RemoveEmptyEntries makes repeated or trailing spaces harmless.
      return adressTypen.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
    }

    public void UpdateAdresstypenGesamtRow(DataRow row)
    {
      string adresstypen = GetAdresstypenFromRow(row);
      string adresstypenGeerbt = GetAdresstypenGeerbtFromRow(row);
      string adresstypenGesamt = GetGesamtAdresstypen(adresstypen, adresstypenGeerbt);

      SetValue(row, "GesamteAdresstypen", adresstypenGesamt);
    }

    private string GetGesamtAdresstypen(string adresstypen, string adresstypenGeerbt)
    {
      // string.Join treats a null part as empty. For example, "A B" and null give "A B ", which
      // splits back to A and B. The result is not reordered by the dictionary; Distinct keeps the
      // first occurrence, so "A B" with "B C" gives "A B C".
      var allAdresstypen = string.Join(" ", adresstypen, adresstypenGeerbt);
      var distinctAdresstypen = SplitAdresstypenKurznamen(allAdresstypen).Distinct().ToArray();

      return string.Join(" ", distinctAdresstypen);
    }

    public string GetAdressInfoFromMasterRow(DataRow row)
    {
      return row["Infos"] as string;
    }

    public void SetAdressInfoToMasterRow(DataRow row, string info)
    {
      SetValue(row, "Infos", info);
    }

    public string GetBemerkungenFromRow(DataRow row)
    {
      return row["Bemerkungen"] as string;
    }

    public void SetBemerkungenToRow(DataRow row, string bemerkungen)
    {
      SetValue(row, "Bemerkungen", bemerkungen);
    }

    private void SetValue<T>(DataRow row, string columnName, T value)
    {
      if(IsSameValue(row, columnName, value))
      {
        return;
      }

      row[columnName] = value;
    }

    private bool IsSameValue<T>(DataRow row, string columnName, T value)
    {
      // A cell holding another type or DBNull compares as default(T). For strings that is null, so
      // writing null over DBNull counts as the same value and is skipped.
      var toCompare = row[columnName] is T typedValue ? typedValue : default(T);
      return toCompare?.Equals(value) ?? value == null;
    }

    public void SetBemerkungToRow(DataRow row, string bemerkung)
    {
      SetValue(row, bemerkungColumnName, bemerkung);
    }

    public void SetDetailsColumnIdToRow(DataRow row, int detailsColumnId)
    {
      SetValue(row, FkAuftragOrAdresseIdFieldName, detailsColumnId);
    }

    public bool IsNew(DataRow row)
    {
      return row.RowState == DataRowState.Added;
    }

    public bool IsNewDetached(DataRow row)
    {
      return row.RowState == DataRowState.Detached;
    }

    public bool IsRowDeleted(DataRow row)
    {
      return row.RowState == DataRowState.Deleted;
    }

    public bool IsAdresstypenColumn(DataColumn column)
    {
      return column.ColumnName == "Adresstypen";
    }

    public bool IsAdressInfoColumn(DataColumn column)
    {
      return column.ColumnName == "Infos";
    }

    public bool IsVertreterColumn(DataColumn column)
    {
      return column.ColumnName == "#Adresse#Vertreter";
    }

    public bool IsFkColumn(DataColumn column)
    {
      return column.ColumnName == FkAuftragOrAdresseIdFieldName;
    }

    public void SetAdresstypAndFkId(DataRow newRow, int adresstypId, int detailsColumnId)
    {
      SetValue(newRow, FkAuftragOrAdresseIdFieldName, detailsColumnId);
      SetValue(newRow, adresstypColumnName, adresstypId);
    }

    /// <summary>
    /// Rows are grouped by their (fk, group id) pair, and each value holds that group's type names
    /// in dictionary order plus its remarks joined by newlines and trimmed. For example, rows (5,
    /// 9, type 1, "x") and (5, 9, type 2, null) give key (5, 9) with ("A B", "x"). Field&lt;int&gt;
    /// throws on DBNull in the fk, group or type column. If defaultGroupId makes two keys equal,
    /// ToDictionary throws.
    /// </summary>
    public Dictionary<(int, int), (string Adresstypen, string Bemerkungen)> CreateAdresstypenBemerkungenByFkIdDictionary(DataTable dataTable, int? defaultGroupId = null)
    {
      var groupIdFieldName = GroupIdFieldName;

      return dataTable.Select()
        .GroupBy(row => (fk: row.Field<int>(FkAuftragOrAdresseIdFieldName), groupField: row.Field<int>(groupIdFieldName)))
        .Select(g => (g, adresstypenIds: g.Select(i => i.Field<int>(adresstypColumnName))))
        .Select(a => (a, bemerkungen: a.g.Select(i => i.Field<string>(bemerkungColumnName))))
        .Select(a => (FkAuftragOrAdresseId: a.a.g.Key.fk, GroupId: defaultGroupId ?? a.a.g.Key.groupField, Adresstypen: GetKurznamenFor(a.a.adresstypenIds), Bemerkungen: string.Join(Environment.NewLine, a.bemerkungen).Trim()))
        .ToDictionary(g => (g.FkAuftragOrAdresseId, g.GroupId), l => (l.Adresstypen, l.Bemerkungen));
    }

    public string GetKurznamenFor(IEnumerable<string> adresstypenKurznamen)
    {
      // Filters dictionary entries by their value, so a short name stored under several ids
      // appears once for each id.
      var list = adresstypIdToKurznameDictionary.Value
        .Where(kurzname => adresstypenKurznamen.Contains(kurzname.Value))
        .Select(kurzname => kurzname.Value);
      return string.Join(" ", list);
    }

    private string GetKurznamenFor(IEnumerable<int> adresstypenIds)
    {
      var list = adresstypIdToKurznameDictionary.Value.Where(kurzname => adresstypenIds.Contains(kurzname.Key)).Select(kurzname => kurzname.Value);
      return string.Join(" ", list);
    }

    public void DeleteRows(DataRow[] rowsToDelete)
    {
      // The loop runs over a separate array, so deleting rows does not disturb it. Delete removes
      // Added rows outright and marks other rows as Deleted.
      foreach(var row in rowsToDelete)
      {
        row.Delete();
      }
    }

    public DataRow[] GetAllRowsForDetailsColumnId(DataTable dataTable, int detailsColumnId)
    {
      return dataTable.AsEnumerable().Where(row => ContainsDetailsColumnId(row, detailsColumnId)).ToArray();
    }

    private bool ContainsDetailsColumnId(DataRow row, int detailsColumnId)
    {
      // Deleted rows are skipped first, because reading their current values would throw.
      if(IsRowDeleted(row))
      {
        return false;
      }

      // Rows with a null fk read as -1, so they match when detailsColumnId is -1.
      return GetForeignKeyIdFromRow(row) == detailsColumnId;
    }

    public int? GetAdresseVertreterFromMasterRow(DataRow row)
    {
      return row["#Adresse#Vertreter"] as int?;
    }
  }
}
