/*
 * Loads strings from a delegate into a one-column "Name" DataTable, filling it lazily on the first
 * read of Table and refilling it on ReloadData.
 */
using VELVORA.Core.Data;
using NLog;
using System;
using System.Data;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Editors
{
  public class StringArrayModel : LoaderModel
  {
    private const string nameColumn = "Name";
    private readonly Func<string[]> data;
    private readonly DataTable table = new DataTable();

    public DataTable Table
    {
      get
      {
        // An empty table counts as unloaded, so if the delegate returns no strings each read calls
        // it again.
        if (table.Rows.Count == 0)
        {
          FillTable();
        }

        return table;
      }
    }

    public StringArrayModel(Func<string[]> data)
    {
      this.data = data;
      table.Columns.Add(nameColumn, typeof(string));
    }

    protected override void ReloadData()
    {
      table.Clear();
      FillTable();
    }

    protected void FillTable()
    {
      try
      {
        foreach (var item in data())
        {
          var r = table.NewRow();
          r[nameColumn] = item;
          table.Rows.Add(r);
        }
      }
      catch (Exception ex)
      {
        Logger.Error(ex);
      }
    }

    private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
  }
}
