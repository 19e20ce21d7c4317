using System.ComponentModel;
using System.Data;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// Reads a field of a row, whether it is a data row or an object with properties.
    /// </summary>
    public class DataSourceValue
    {
        public object GetValue(object row, string fieldName)
        {
            switch (row)
            {
                case null:
                    return null;
                case DataRowView rowView:
                    return rowView.Row.Table.Columns.Contains(fieldName) ? rowView[fieldName] : null;
                case DataRow dataRow:
                    return dataRow.Table.Columns.Contains(fieldName) ? dataRow[fieldName] : null;
                default:
                    return TypeDescriptor.GetProperties(row).Find(fieldName, false)?.GetValue(row);
            }
        }
    }
}
