/*
 * Reads one column's values from the rows a grid-like selection reports as selected or focused.
 * The data source may be a DataTable, a DataView or any other enumerable. The column name is first
 * resolved to a field name through DataSourceManager. Values are then read from DataRows or
 * through a property accessor. Null, DBNull and values not of type T are dropped.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;

using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
    public class RowSelection
    {
        /// <summary>
        /// When count is given, the number of usable values must equal it exactly. Otherwise at
        /// least one value is required. Rows whose value is null or DBNull do not count.
        /// </summary>
        public static bool ExistValues(object dataSource, Func<object, ISelectableRows> selection, string columnName, int? count = null)
        {
            int length = GetSelectedValues<object>(dataSource, selection, columnName).Length;
            if (count != null) { return length == count; }
            return length > 0;
        }

        public static T[] GetSelectedValues<T>(object dataSource, Func<object, ISelectableRows> selection, string columnName)
        {
            object[] rows = selection.Invoke(dataSource).GetSelectedRows();
            return CreateIdList<T>(dataSource, columnName, rows).ToArray();
        }

        public static T GetFocusedValue<T>(object dataSource, Func<object, ISelectableRows> selection, string columnName)
        {
            object row = selection.Invoke(dataSource).GetFocusedRow();
            // The focused row is wrapped in a one-element array so it shares the list path. If it
            // yields no usable value, the result is default(T).
            return CreateIdList<T>(dataSource, columnName, new object[] { row }).FirstOrDefault();
        }

        public static System.Collections.Generic.List<T> CreateIdList<T>(object dataSource, string columnName, object[] rows)
        {
            System.Collections.Generic.List<T> list = null;

            // An unresolved column name or an unsupported data source yields an empty list, never
            // null.
            string fieldName = DataSourceManager.GetColumnNameFor(columnName, dataSource);
            if (fieldName != null)
            {
                list = CreateList<T>(dataSource,
                    onDataTable: table => CreateListFromDataTable<T>(rows, fieldName, table),
                    onEnumerable: enumerable => CreateListFromEnumerable<T>(rows, fieldName, enumerable));
            }

            return list ?? new System.Collections.Generic.List<T>();
        }

        /// <summary>
        /// DataView is tested before IEnumerable because a DataView is itself enumerable. It is
        /// routed to its underlying table so its rows are read as DataRows. Any other source
        /// returns null.
        /// </summary>
        private static System.Collections.Generic.List<T> CreateList<T>(object dataSource, Func<DataTable, System.Collections.Generic.List<T>> onDataTable, Func<IEnumerable, System.Collections.Generic.List<T>> onEnumerable)
        {
            if (dataSource is DataTable table)
            {
                return onDataTable.Invoke(table);
            }
            if (dataSource is DataView view)
            {
                return onDataTable.Invoke(view.Table);
            }
            if (dataSource is IEnumerable enumerable)
            {
                return onEnumerable.Invoke(enumerable);
            }
            return null;
        }

        private static System.Collections.Generic.List<T> CreateListFromEnumerable<T>(object[] rows, string fieldName, IEnumerable enumerable)
        {
            var pInfo = DataSourceManager.GetPropertyInfo(enumerable, fieldName);

            // When the enumerable exposes no property for the field, null is returned and
            // CreateIdList turns it into an empty list.
            if (pInfo == null) { return null; }
            var list = new System.Collections.Generic.List<T>();
            foreach (var row in rows)
            {
                if (TryGetValue<T>(pInfo.GetValue(row), out var value))
                {
                    list.Add(value);
                }
            }
            return list;
        }

        private static System.Collections.Generic.List<T> CreateListFromDataTable<T>(object[] rows, string fieldName, DataTable table)
        {
            // A field that is not a column of the table gives null, which becomes an empty list.
            // Each selected row must be a DataRow or DataRowView for the indexer to work.
            if (!table.Columns.Contains(fieldName)) { return null; }
            var list = new System.Collections.Generic.List<T>();
            foreach (var row in rows)
            {
                if (TryGetValue(GetDataRow(row)[fieldName], out T value))
                {
                    list.Add(value);
                }
            }
            return list;
        }

        /// <summary>
        /// The type test rejects values of another type. For example, a long column read as int is
        /// skipped. The DBNull check matters when T is object: DBNull.Value passes `is object` and
        /// would otherwise be added.
        /// </summary>
        private static bool TryGetValue<T>(object o, out T value)
        {
            value = default;
            if (o is T t)
            {
                value = t;
                return !(o is DBNull or null);
            }
            return false;
        }

        public static DataRow GetDataRow(object rowObject)
        {
            if (rowObject is DataRowView rowView)
            {
                return rowView.Row;
            }
            else if (rowObject is DataRow dataRow)
            {
                return dataRow;
            }
            return null;
        }
    }
}
