/*
 * Routes grid executions for the Tagezeile view: the "Datum" field runs the view model's
 * ExecuteTagebuchCommand on the focused row, and every other field is forwarded to the default
 * executor.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Auftrag.Tagezeile
{
	public class TagezeileExecutor : IExecutor
	{
		private readonly TagezeileViewModel viewModel;
		private readonly GridControl gridControl;
		private readonly IExecutor defaultExecutor;

		public TagezeileExecutor(TagezeileViewModel viewModel, GridControl gridControl, IExecutor defaultExecutor)
		{
			this.viewModel = viewModel;
			this.gridControl = gridControl;
			this.defaultExecutor = defaultExecutor;
		}

		public bool ExecuteOnDoubleClick => defaultExecutor.ExecuteOnDoubleClick;

		public bool CanExecute(string fieldName)
		{
			if(fieldName == "Datum")
			{
				return viewModel.ExecuteTagebuchCommand.CanExecute(GetRow());
			}
			else
			{
				return defaultExecutor.CanExecute(fieldName);
			}
		}

		public void Execute(string tableName, object id)
		{
			// The value in tableName is compared against the field name "Datum", mirroring the
			// check in CanExecute.
			if(tableName == "Datum")
			{
				Command.Execute(viewModel.ExecuteTagebuchCommand, GetRow());
				return;
			}

			defaultExecutor.Execute(tableName, id);
		}

		/// <summary>
		/// Assumes the focused view is a GridView and returns its focused DataRow, which may be
		/// null.
		/// </summary>
		private object GetRow() => ((GridView)gridControl.FocusedView).GetFocusedDataRow();
	}
}
