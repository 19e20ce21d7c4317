/*
 * After the controller raises Loaded, this sets the DefaultValue of a named foreign key column in
 * the controller's table to the first selected ID, so rows added later start with that ID. It
 * subscribes in the constructor and finds the table whether the data source is a DataTable or a
 * DataView.
 */
using VELVORA.Core.Contracts.Controller;
using VELVORA.GEObüro.Contracts.Data;
using System;
using System.Data;

namespace VELVORA.GEObüro.DAL
{
	public class SetDefaultValueForColumnOnLoad
	{
		private readonly IDataRowItemController<int[]> controller;
		private readonly string fkColumnName;
		private readonly Lazy<IIdSelections> idSelections;

		public SetDefaultValueForColumnOnLoad(IDataRowItemController<int[]> controller, string fkColumnName, Lazy<IIdSelections> idSelections)
		{
			this.idSelections = idSelections;
			this.controller = controller;
			this.fkColumnName = fkColumnName;

			this.controller.Loaded += Controller_Loaded;
		}

		private void Controller_Loaded(object sender, EventArgs e)
		{
			if (fkColumnName == null)
				return;

			var dataTable = GetDataTable();
			if (dataTable == null)
				return;

			var columns = dataTable.Columns;
			if (columns.Contains(fkColumnName)) {
				// With no selection, or an empty Ids array, the default becomes null. For example,
				// Ids {7, 3} gives 7.
				columns[fkColumnName].DefaultValue =
					(idSelections?.Value?.Ids?.Length > 0)
					? (object)idSelections.Value.Ids[0]
					: null;
			}
		}

		private DataTable GetDataTable()
		{
			var dataTable = (controller.DataSource as DataTable);
			if (dataTable != null)
				return dataTable;

			var dataView = controller.DataSource as DataView;
			if (dataView != null)
				return dataView.Table;

			return null;
		}
	}
}
