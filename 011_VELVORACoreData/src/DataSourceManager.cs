using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using VELVORA.Core.Reflection;

namespace VELVORA.Core.Data
{
    /// <summary>
    /// Reads what grids and editors need to know about the fields of a data source: a DataView's
    /// columns, or the properties and attributes of the items of a list.
    /// </summary>
    public static class DataSourceManager
    {
        /// <summary>
        /// The DataView behind a DataTable, DataSet member or binding source; any other list as it
        /// is, and null when there is no source.
        /// </summary>
        public static object GetDataViewOrSource(object dataSource, string dataMember = null)
        {
            switch (dataSource)
            {
                case null:
                    return null;
                case BindingSource bindingSource:
                    return GetDataViewOrSource(bindingSource.DataSource, bindingSource.DataMember);
                case DataView dataView:
                    return dataView;
                case DataTable table:
                    return table.DefaultView;
                case DataSet dataSet:
                    return string.IsNullOrEmpty(dataMember) ? null : dataSet.Tables[dataMember]?.DefaultView;
                default:
                    return string.IsNullOrEmpty(dataMember) ? dataSource : TypeDescriptor.GetProperties(dataSource).Find(dataMember, false)?.GetValue(dataSource);
            }
        }

        public static T GetValueFromColumn<T>(DataView dataView, string fieldName, Func<DataColumn, T> getValue)
        {
            var column = dataView.Table.Columns[fieldName];
            return column == null ? default : getValue(column);
        }

        /// <summary>
        /// A value of the attribute on the property of the list items; default when the property
        /// or the attribute is missing.
        /// </summary>
        public static TValue GetValueFromAttribute<TAttribute, TValue>(IEnumerable dataSource, string fieldName, Func<TAttribute, TValue> getValue)
            where TAttribute : Attribute
        {
            var attribute = GetPropertyInfo(dataSource, fieldName)?.GetCustomAttribute<TAttribute>(true);
            return attribute == null ? default : getValue(attribute);
        }

        public static PropertyInfo GetPropertyInfo(object dataSource, string fieldName)
        {
            return dataSource is IEnumerable enumerable ? TypeFinder.GetGenericTypeFrom(enumerable)?.GetProperty(fieldName) : null;
        }

        public static PropertyInfo GetFieldProperty(object dataSource, string fieldName) => GetPropertyInfo(dataSource, fieldName);

        /// <summary>The first property of the list items whose name the predicate accepts.</summary>
        public static PropertyInfo GetFieldProperty(object dataSource, Func<string, bool> isField)
        {
            return dataSource is IEnumerable enumerable ? TypeFinder.GetGenericTypeFrom(enumerable)?.GetProperties().FirstOrDefault(p => isField(p.Name)) : null;
        }

        /// <summary>The columns of the table that carry one of the names, in the order of the names.</summary>
        public static IEnumerable<DataColumn> FindColumns(DataTable table, IEnumerable<string> columnNames)
        {
            return columnNames.Where(table.Columns.Contains).Select(name => table.Columns[name]);
        }

        /// <summary>
        /// The int value of the cell or property of a row (a DataRowView, DataRow or list item);
        /// null when the row has no such field, or the value is empty or no int.
        /// </summary>
        public static int? GetValue(object row, string fieldName) => GetValue<int>(row, fieldName);

        public static T? GetValue<T>(object row, string fieldName) where T : struct
        {
            return GetRowValue(row, fieldName) is T value ? value : null;
        }

        /// <summary>The value as T (a nullable or reference type); defaultValue when it is empty or no T.</summary>
        public static T GetValue<T>(object row, string fieldName, T defaultValue = default)
        {
            return GetRowValue(row, fieldName) is T value ? value : defaultValue;
        }

        private static object GetRowValue(object row, string fieldName)
        {
            var dataRow = row as DataRow ?? (row as DataRowView)?.Row;
            if (dataRow != null)
            {
                return dataRow.Table.Columns.Contains(fieldName) ? dataRow[fieldName] : null;
            }
            return row == null ? null : TypeDescriptor.GetProperties(row).Find(fieldName, false)?.GetValue(row);
        }

        public static bool ExistColumnInDataSource(string fieldName, object dataSource)
        {
            switch (GetDataViewOrSource(dataSource))
            {
                case DataView dataView:
                    return dataView.Table.Columns.Contains(fieldName);
                case ITypedList typedList:
                    return typedList.GetItemProperties(null).Find(fieldName, false) != null;
                case IEnumerable enumerable:
                    return GetPropertyInfo(enumerable, fieldName) != null;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The name of the source's column that holds the id of the named object ("#Auftrag" for
        /// "auftrag"), else of the column with the name itself; null when the source has neither.
        /// </summary>
        public static string GetColumnNameFor(string name, object dataSource)
        {
            foreach (var fieldName in new[] { "#" + name, name })
            {
                switch (GetDataViewOrSource(dataSource))
                {
                    case DataView dataView when dataView.Table.Columns.Contains(fieldName):
                        return dataView.Table.Columns[fieldName].ColumnName;
                    case IEnumerable enumerable when !(enumerable is DataView):
                        var property = TypeFinder.GetGenericTypeFrom(enumerable)?.GetProperty(fieldName, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        if (property != null)
                        {
                            return property.Name;
                        }
                        break;
                }
            }

            return null;
        }
    }
}
