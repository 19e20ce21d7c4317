/*
 * Wraps the program's executor for the short-time work overview. The field name "Datum" is routed
 * to the view model's ExecuteTagebuchCommand, with the grid's focused data row as parameter. Every
 * other field, and the double-click setting, pass through unchanged.
 */
using System.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Kurzarbeitübersicht
{
	/// <summary>
	/// A click on a date opens the diary of that row's employee and day; every other field goes to
	/// the program's executor.
	/// </summary>
	public class KurzarbeitübersichtExecutor : IExecutor
	{
		private readonly KurzarbeitübersichtViewModel viewModel;
		private readonly GridControl gridControl;
		private readonly IExecutor defaultExecutor;

		public KurzarbeitübersichtExecutor(KurzarbeitübersichtViewModel viewModel, GridControl gridControl, IExecutor defaultExecutor)
		{
			this.viewModel = viewModel;
			this.gridControl = gridControl;
			this.defaultExecutor = defaultExecutor;
		}

		public bool ExecuteOnDoubleClick => defaultExecutor.ExecuteOnDoubleClick;

		public bool CanExecute(string fieldName)
		{
			return fieldName == "Datum"
				? viewModel.ExecuteTagebuchCommand.CanExecute(GetRow())
				: defaultExecutor.CanExecute(fieldName);
		}

		public void Execute(string tableName, object id)
		{
			// Execute receives the field name as tableName; for dates the id is ignored and the
			// row comes from the grid.
			if (tableName == "Datum")
			{
				Command.Execute(viewModel.ExecuteTagebuchCommand, GetRow());
				return;
			}

			defaultExecutor.Execute(tableName, id);
		}

		private DataRow GetRow()
		{
			// The row is read at call time, so CanExecute and Execute act on whichever row is
			// focused when they run.
			return ((GridView)gridControl.FocusedView).GetFocusedDataRow();
		}
	}
}
