/*
 * Runs an IExecutable for a DataRow: the first column whose name starts with '#' supplies the
 * action name, and its cell supplies the optional id.
 */
using System;
using System.Data;
using VELVORA.Core.Commands;
using VELVORA.GEObüro.IO;

namespace VELVORA.GEObüro.Commands
{
  public class DataRowExecutionCommand: DefaultCommand
  {
    private readonly IExecutable executable;

    public DataRowExecutionCommand(IExecutable executable)
      :base()
    {
      this.executable = executable;
      this.canExecuteHandler = CanExecuteFor;
      this.executeHandler = ExecuteFor;
    }

    /// <summary>
    /// Returns the first such column in table order. It returns null when there is none, which
    /// makes CanExecuteFor return false.
    /// </summary>
    private string GetExecutionColumn(DataRow row)
    {
      foreach (DataColumn col in row.Table.Columns)
      {
        if (col.ColumnName.StartsWith("#"))
        {
          return col.ColumnName;
        }
      }
      return null;
    }

    private bool CanExecuteFor(object row)
    {
      return GetExecutionColumn((DataRow)row) != null;
    }

    private void ExecuteFor(object row)
    {
      DataRow dr = (DataRow)row;
      string executionColumnName = GetExecutionColumn(dr);
      // The as int? conversion yields null for DBNull or a non-int cell. For example, a column
      // "#Plan" holding 7 leads to Execute("Plan", 7).
      int? idPropertyValue = dr[executionColumnName] as int?;
      string name = executionColumnName.Substring(1);
      executable.Execute(name, idPropertyValue);
    }
  }
}
