/*
 * Holds the extra user data row of an address and copies its edits onto sub-addresses.
 * InitRepositories must be called first so the base class gets its repository. SaveToSubAdresses
 * compares the original and current value of each column in the first row. For each changed column
 * it overwrites the value only in those sub-address rows that still hold the old value, so
 * differing values are kept. All rows are then written back in one update.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;

using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GBAdresseUserdaten: GBUserdaten
{
  private ZusätzlicheDatenParameterRepository repository;

  public GBAdresseUserdaten() : base("AdresseUserdaten", "Adresse")
  {
    _=System.Windows.Forms.Designer.DesignMode;
  }

  public void InitRepositories(IDbConnector dbConnector)
  {
    repository=new ZusätzlicheDatenParameterRepository(dbConnector, "GBAdresseUserdaten", "_#Adresse");
    SetUserdatenRepository(repository);
  }

  public void SaveToSubAdresses(int[] ids)
  {
    // Without a row in the control's dataset, nothing is copied.
    if (ds.Tables[0].Rows.Count>0)
    {
      string sql = "select * from GBAdresseUserdaten where _#adresse IN ({0})";
      // The ids are joined into the IN list, e.g. {5, 7} gives "IN (5,7)".
      string idListe = string.Join(",", ids);
      sql=string.Format(sql, idListe);
      DataTable unterAdressen = new DataTable();
      using OleDbDataAdapter adapter = GBDB.Instance.CreateDataAdapter(sql, d => new CommandBuilder(d, true, false), null, null);
      adapter.Fill(unterAdressen);
      // Starts with every requested id and removes each one that already has a row, which leaves
      // the ids without one.
      List<int> fehlendeIds = new List<int>(ids);
      DataRow quelle = ds.Tables[0].Rows[0];
      foreach (DataRow row in unterAdressen.Rows)
      {
        int id = (int)row["_#Adresse"];
        fehlendeIds.Remove(id);
      }
      foreach (DataColumn col in ds.Tables[0].Columns)
      {
        if (col.ColumnName=="_#Adresse")
        {
          continue;
        }
        object wertAlt = DBNull.Value;
        object wertNeu = DBNull.Value;
        // An added row has no original version, so its old values stay DBNull; a deleted row keeps
        // DBNull as its new value.
        if (quelle.HasVersion(DataRowVersion.Original))
        {
          wertAlt=GetWertAlt(quelle, col);
        }
        if (quelle.RowState!=DataRowState.Deleted)
        {
          wertNeu=GetWertNeu(quelle, col);
        }
        if (wertAlt.Equals(wertNeu))
        {
          continue;
        }
        // Only a change from empty to a value adds rows for the missing ids, and Ortsteil never
        // does. Clearing the list means the rows are added once, even when several columns
        // qualify.
        if (wertAlt==DBNull.Value)
        {
          if (col.ColumnName=="Ortsteil")
          {
            continue;
          }
          foreach (int id in fehlendeIds)
          {
            DataRow neu = unterAdressen.NewRow();
            neu["_#Adresse"]=id;
            unterAdressen.Rows.Add(neu);
          }
          fehlendeIds.Clear();
        }
        // Example: with old "A" and new "B", a sub-row holding "A" becomes "B" and one holding "C"
        // stays. Newly added rows hold DBNull, so they match an old DBNull.
        foreach (DataRow row in unterAdressen.Rows)
        {
          if (wertAlt.Equals(row[col.ColumnName]))
          {
            row[col.ColumnName]=wertNeu;
          }
        }
      }
      adapter.Update(unterAdressen);
    }
  }

  private object GetWertNeu(DataRow row, DataColumn col)
  {
    return row[col];
  }

  private object GetWertAlt(DataRow row, DataColumn col)
  {
    return row[col, DataRowVersion.Original];
  }
}
