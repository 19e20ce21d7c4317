/*
 * Works out which rows of a grid data source stay visible once rows repeating the values of the
 * visible columns are removed. Distinct reads the visible column names and the source through
 * delegates, then sorts the rows descending by those columns. It keeps each row that differs from
 * its predecessor, with an extra rule for edit fields. A DataTable or DataView is used directly;
 * other enumerables are copied into a temporary table whose rows carry the original item. For
 * those sources IsVisibleRow expects items rather than DataRows, and results are cached until
 * Invalidate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace VELVORA.Core.Data {

	public class DistinctDataSource {
		/// <summary>
		/// Column of the temporary table that holds the source item, so kept rows can be mapped
		/// back to items.
		/// </summary>
		private const string STR_ItemColumnName = "_#Item";
		private List<string> editFields;
		private string hashLastDistinct;
		private readonly Func<object> dataSource;
		private readonly Func<IEnumerable<string>> visibleFieldNames;

		/// <summary>
		/// Starts true so the first Distinct call computes; Distinct clears it and Invalidate sets
		/// it again.
		/// </summary>
		public bool IsInvalid { get; private set; } = true;

		/// <summary>
		/// Holds kept DataRows, or the source items for an enumerable source, in which case the set
		/// is replaced rather than refilled.
		/// </summary>
		private HashSet<object> unambiguousRows = new HashSet<object>();

		public DistinctDataSource(Func<IEnumerable<string>> visibleFieldNames, Func<object> dataSource, string[] editFields = null) {
			this.visibleFieldNames = visibleFieldNames;
			this.dataSource = dataSource;
			if (editFields != null) {
				this.editFields = new List<string>(editFields);
			}
		}

		public void Invalidate() {
			IsInvalid = true;
		}

		private DataTable GetDataTable(object dataSource) {
			if (dataSource is DataTable dataTable) {
				return dataTable;
			}

			var dataView = dataSource as DataView;
			return dataView?.Table;
		}

		/// <summary>
		/// False whenever nothing was kept, which includes an empty source and the case of no
		/// visible columns.
		/// </summary>
		public bool WasDistinctProcessed() {
			return unambiguousRows.Count > 0;

		}

		public bool IsVisibleRow(object row) {
			return this.unambiguousRows.Contains(row);
		}

		public void Distinct() {
			// Only IsInvalid is checked here, so a change of visible columns needs Invalidate or a
			// caller check of IsVisibleFieldsChanged.
			if (!IsInvalid) {
				return;
			}
			var visibleColumns = visibleFieldNames();
			try {
				ResetUnambiguousData();
				CreateUnambiguousData(visibleColumns);
			} finally {
				hashLastDistinct = GetHashForDistinct(visibleColumns);
				IsInvalid = false;
			}
		}

		private void ResetUnambiguousData() {
			this.unambiguousRows.Clear();
		}

		private void CreateUnambiguousData(IEnumerable<string> visibleColumns) {
			// With no visible columns the set stays empty.
			if (visibleColumns.Count() == 0) {
				return;
			}
			var data = dataSource();
			var dataTable = GetDataTable(data);
			if (IsDataTableDataSource(dataTable)) {
				FillListByDataTable(visibleColumns, dataTable);
			} else if (data is IEnumerable list) {
				FillListByEnumerable(visibleColumns, list);
			}
		}

		private bool IsDataTableDataSource(DataTable dataTable) {
			return dataTable != null;
		}

		public bool IsVisibleFieldsChanged() {
			var visibleColumns = visibleFieldNames();
			string newHashDistinct = GetHashForDistinct(visibleColumns);
			return hashLastDistinct != newHashDistinct;
		}

		/// <summary>
		/// Builds an order-independent key of the column names: B, A and A, B both give "A,B".
		/// </summary>
		private string GetHashForDistinct(IEnumerable<string> visibleColumns) {
			IOrderedEnumerable<string> visibleColumnsOrdered = visibleColumns.OrderBy(v => v);
			return string.Join(",", visibleColumnsOrdered);
		}

		private void FillListByEnumerable(IEnumerable<string> propertyNames, IEnumerable dataSource) {
			var dataTable = CreateTableFrom(propertyNames, dataSource);
			FillListByDataTable(propertyNames, dataTable);

			// The set so far holds rows of the temporary table, and they are swapped for the items
			// stored in the item column.
			var hashSet = BuildHashSet();
			SetUnambiguousValues(hashSet);
		}

		/// <summary>
		/// Properties are looked up on the first item's type and reused for every item. Columns are
		/// added by name only, so they are string columns and sort as text, where "9" ranks above
		/// "10".
		/// </summary>
		private DataTable CreateTableFrom(IEnumerable<string> propertyNames, IEnumerable dataSource) {
			List<PropertyInfo> list = null;
			DataTable table = new DataTable();
			foreach (var item in dataSource) {
				if (list == null) {
					list = CreatePropertyInfoList(propertyNames, item);
					AddColumnsToTable(list, table);
				}
				AddValuesToTable(list, table, item);
			}
			return table;
		}

		private void SetUnambiguousValues(HashSet<object> hashSet) {
			unambiguousRows = hashSet;
		}

		private HashSet<object> BuildHashSet() {
			HashSet<object> hashSet = new HashSet<object>();
			foreach (DataRow dr in unambiguousRows) {
				hashSet.Add(dr[STR_ItemColumnName]);
			}
			return hashSet;
		}

		private void AddColumnsToTable(List<PropertyInfo> list, DataTable table) { 
			foreach (var p in list) {
				table.Columns.Add(p.Name);
			}
			table.Columns.Add(STR_ItemColumnName, typeof(object));
		}

		private void AddValuesToTable(List<PropertyInfo> list, DataTable table, object item) {
			var row = table.NewRow();
			foreach (var p in list) {
				var value = p.GetValue(item);
				row[p.Name] = value;
			}
			row[STR_ItemColumnName] = item;
			table.Rows.Add(row);
		}

		private List<PropertyInfo> CreatePropertyInfoList(IEnumerable<string> propertyNames, object item) {
			List<PropertyInfo> propertyInfoList = new List<PropertyInfo>();
			var itemType = item.GetType();
			foreach (var name in propertyNames) {
				// An unknown property name gives null here and is skipped.
				var propertyInfo = itemType.GetProperty(name);
				if (propertyInfo != null) {
					propertyInfoList.Add(propertyInfo);
				}
			}
			return propertyInfoList;
		}

		private void FillListByDataTable(IEnumerable<string> visibleColumns, DataTable dataTable) {
			if (dataTable.Rows.Count == 0) {
				return;
			}
			var visibleAndExistingColumns = GetVisibleAndExistingColumns(visibleColumns, dataTable);
			var visibleColumnIndices = GetColumnIndices(dataTable, visibleAndExistingColumns);

			List<string> columnsWithoutEditFields = GetColumnsWithoutEditFields(visibleAndExistingColumns);
			IEnumerable<int> visibleColumnIndicesWithoutEditFields = GetColumnIndices(dataTable, columnsWithoutEditFields);

			// Edit fields count here when they exist in the table, whether visible or not. With no
			// edit fields the indices are null.
			List<string> editableColumns = GetVisibleAndExistingColumns(editFields, dataTable);
			IEnumerable<int> editableColumnIndices = GetColumnIndices(dataTable, editableColumns);

			// Sorting descending on all visible columns puts equal rows next to each other, so
			// comparing each row with the one before finds every repeat.
			var dataView = CreateSortedView(dataTable, visibleAndExistingColumns);

			DataRowView lastRowView = dataView[0];
			// The first row in sort order is always kept.
			AddToVisibleFields(lastRowView);

			for (int i = 1; i < dataView.Count; i++) {
				DataRowView currentRowView = dataView[i];

				// A row equal to its predecessor on every visible column is dropped.
				if (!AreColumnValuesEqual(visibleColumnIndices, currentRowView, lastRowView)) {

					// A differing row is still dropped when three things hold: visible non-edit
					// columns exist, all its edit columns are empty, and it matches the
					// predecessor on the non-edit columns. Example: visible A and E with edit
					// field E; a row (x, empty) after (x, "note") is dropped, while (y, empty) is
					// kept.
					if (!ExistEditableColumns(visibleColumnIndicesWithoutEditFields) || !AreEditableColumnsEmpty(currentRowView, editableColumnIndices)
						|| !AreRowsEqualWithoutEditableColumns(visibleColumnIndicesWithoutEditFields, currentRowView, lastRowView, dataTable)) {
						AddToVisibleFields(currentRowView);
					}
				}

				// The predecessor advances even past dropped rows, so each row is compared with
				// the row directly before it in the sorted view.
				lastRowView = currentRowView;
			}
		}

		private void AddToVisibleFields(DataRowView lastRowView) {
			unambiguousRows.Add(lastRowView.Row);
		}

		private bool AreRowsEqualWithoutEditableColumns(
			IEnumerable<int> visibleColumnIndices,
			DataRowView currentRowView,
			DataRowView lastRowView,
			DataTable dataTable) {

			return AreColumnValuesEqual(visibleColumnIndices, currentRowView, lastRowView);
		}

		private List<string> GetColumnsWithoutEditFields(List<string> visibleAndExistingColumns) {
			if (editFields == null) {
				return visibleAndExistingColumns;
			}

			if (editFields.Count == 0) {
				return visibleAndExistingColumns;
			}

			return visibleAndExistingColumns.Where(c => !editFields.Contains(c)).ToList();
		}

		private bool ExistEditableColumns(IEnumerable<int> visibleColumnIndices) {
			if (visibleColumnIndices == null) {
				return false;
			}
			return visibleColumnIndices.Any();
		}

		private bool AreEditableColumnsEmpty(
			DataRowView currentRowView,
			IEnumerable<int> columnIndices) {

			if (columnIndices == null) {
				return true;
			}

			// Null, DBNull and empty strings count as empty; any other string or any non-string
			// value makes the row non-empty.
			foreach (int columnIndex in columnIndices) {
				object objValueOfColumn = currentRowView[columnIndex];
				if (objValueOfColumn == null || objValueOfColumn is DBNull) {
					continue;
				}

				string strValueOfColumn = objValueOfColumn as string;
				if (strValueOfColumn == null || !string.IsNullOrEmpty(strValueOfColumn)) {
					return false;
				}
			}

			return true;
		}

		private IEnumerable<int> GetColumnIndices(DataTable dataTable, List<string> fields) {
			if (fields == null) {
				return null;
			}

			// Convert columns to list with indices.
			return fields.Select(field => dataTable.Columns.IndexOf(field));

		}

		private DataView CreateSortedView(DataTable dataTable, List<string> visibleAndExistingColumns) {
			return new DataView(dataTable) {
				Sort =
			"[" + string.Join("] desc,[", visibleAndExistingColumns) + "] desc"
			};
		}

		private List<string> GetVisibleAndExistingColumns(IEnumerable<string> visibleColumns, DataTable dataTable) {
			if (visibleColumns == null) {
				return null;
			}

			List<string> visibleAndExistingColumns = new List<string>();
			foreach (DataColumn column in dataTable.Columns) {
				// The result follows the table's column order, not the order of the names, and
				// never includes the item column.
				if (visibleColumns.Contains(column.ColumnName) && column.ColumnName != STR_ItemColumnName) {
					visibleAndExistingColumns.Add(column.ColumnName);
				}
			}

			return visibleAndExistingColumns;
		}

		private bool AreColumnValuesEqual(
			IEnumerable<int> visibleColumnIndices,
			DataRowView currentRowView,
			DataRowView lastRowView) {

			// Null indices count as equal; values are compared with Equals, so DBNull matches
			// DBNull.
			return visibleColumnIndices == null || !visibleColumnIndices.Any(columnIndex => !Compare(currentRowView, lastRowView, columnIndex));
		}

		private bool Compare(
			DataRowView currentRowView,
			DataRowView lastRowView,
			int columnIndex) {

			return lastRowView[columnIndex].Equals(currentRowView[columnIndex]);
		}
	}
}
