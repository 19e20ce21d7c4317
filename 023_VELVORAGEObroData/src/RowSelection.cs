/*
 * Reads the values of one column from the rows a user has selected or focused in a grid-like
 * control. The caller passes the data source and a function that returns its ISelectableRows; the
 * column name is mapped to a field name through DataSourceManager. Values are then read as DataRow
 * columns for DataTable and DataView sources, or by reflection on a property for other IEnumerable
 * sources. Null, DBNull and values not of type T are dropped, so a result can be shorter than the
 * selection.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace VELVORA.GEObüro.Data
{
	// Diese Klasse sollte permanente Selektionen (zB aus Grids) abholen.
	public class RowSelection
	{
		/// <summary>
		/// With count given, the result is true only when exactly that many usable values exist;
		/// without it, when at least one does.
		/// </summary>
		public static bool ExistValues(object dataSource, Func<object, ISelectableRows> selection, string columnName, int? count = default)
		{
			int valueCount = GetSelectedValues<object>(dataSource, selection, columnName).Length;

			if (count != null)
				return valueCount == count;

			return valueCount > 0;
		}

		public static T[] GetSelectedValues<T>(object dataSource, Func<object, ISelectableRows> selection, string columnName)
		{
			var rows = selection.Invoke(dataSource).GetSelectedRows();
			return CreateIdList<T>(dataSource, columnName, rows).ToArray();
		}

		public static T GetFocusedValue<T>(object dataSource, Func<object, ISelectableRows> selection, string columnName)
		{
			var row = selection.Invoke(dataSource).GetFocusedRow();
			// The focused row is wrapped in a one-element array so CreateIdList can be reused;
			// FirstOrDefault gives default(T) when its value is unusable.
			var rows = new object[] { row };
			return CreateIdList<T>(dataSource, columnName, rows).FirstOrDefault();
		}

		/// <summary>
		/// The result is never null: an unmappable column, an unsupported source type or a missing
		/// field all give an empty list.
		/// </summary>
		public static List<T> CreateIdList<T>(object dataSource, string columnName, object[] rows)
		{
			List<T> result = null;
			var fieldName = DataSourceManager.GetColumnNameFor(columnName, dataSource);

			if (fieldName != null)
				result = CreateList(dataSource, 
					table => CreateListFromDataTable<T>(rows, fieldName, table), 
					enumerable => CreateListFromEnumerable<T>(rows, fieldName, enumerable));

			return result ?? new List<T>();
		}


		private static List<T> CreateList<T>(object dataSource, Func<DataTable,List<T>> onDataTable, Func<IEnumerable,List<T>> onEnumerable)
		{
			if (dataSource is DataTable table)
				return onDataTable(table);

			// A DataView is read through its underlying table; the row objects themselves are
			// resolved by GetDataRow.
			if (dataSource is DataView view)
				return onDataTable(view.Table);

			if (dataSource is IEnumerable enumerable)
				return onEnumerable(enumerable);

			return default;
		}

		private static List<T> CreateListFromEnumerable<T>(object[] rows, string fieldName, IEnumerable enumerable)
		{
			var propInfo = DataSourceManager.GetPropertyInfo(enumerable, fieldName);

			if (propInfo == null)
				return default;

			var result = new List<T>();
			foreach (var rowObject in rows)
			{
				// The property is looked up once for the enumerable and then read from every row
				// object.
				if(TryGetValue<T>(propInfo.GetValue(rowObject), out var value))
					result.Add(value);
			}
			return result;
		}

		private static List<T> CreateListFromDataTable<T>(object[] rows, string fieldName, DataTable table)
		{
			if (!table.Columns.Contains(fieldName))
				return default;

			var result = new List<T>();
			foreach (var rowObject in rows)
			{
				// Row objects must be DataRowView or DataRow, since GetDataRow returns null for
				// anything else.
				if (TryGetValue<T>(GetDataRow(rowObject)[fieldName], out var value))
					result.Add(value);
			}
			return result;
		}

		private static bool TryGetValue<T>(object o, out T value)
		{
			value = default;
			// The type test already fails for null. A DBNull passes it only when T is object or
			// DBNull and is then rejected. No conversion is done: for T = int a boxed 5 is kept,
			// but the string "5" is dropped.
			if (o is T t)
			{
				value = t;
				return o is DBNull == false && o != null;
			}
			return false;
		}

		public static DataRow GetDataRow(object rowObject)
		{
			if (rowObject is DataRowView dataRowView)
				return dataRowView.Row;
			else if (rowObject is DataRow dataRow)
				return dataRow;
			else
				return default;
		}
	}

}
