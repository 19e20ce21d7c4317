using System;
using System.Data;
using System.Linq;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// Rows of a list copied to the clipboard: the column names and the values of each row.
    /// </summary>
    [Serializable]
    public class BasisListeClipboardData
    {
        public BasisListeClipboardData(DataRow[] rows)
        {
            ColumnNames = rows.FirstOrDefault()?.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray() ?? new string[0];
            RowItems = rows.Select(r => (object)r.ItemArray).ToArray();
        }

        public string[] ColumnNames { get; }

        public object RowItems { get; }

        /// <summary>
        /// Whether the copied rows have the columns given, by name and in the same order, so that their values
        /// can be put into a row of that table as they are.
        /// </summary>
        public bool EqualsColumns(DataColumnCollection columns)
        {
            return columns.Count == ColumnNames.Length
                && ColumnNames.Select((name, i) => columns[i].ColumnName == name).All(gleich => gleich);
        }
    }
}
