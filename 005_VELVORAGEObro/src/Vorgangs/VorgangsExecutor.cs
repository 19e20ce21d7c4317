/*
 * Routes grid cell actions for the Vorgang list. The status and document cases go to the view
 * model's commands with the focused DataRow, and every other name is passed on to the main form.
 * CanExecute is keyed by column name, while Execute is keyed by table name.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Vorgangs
{
    internal class VorgangsExecutor : IExecutor
	{
		private readonly VorgangsViewModel viewModel;
		private readonly GridControl gridControl;

		public VorgangsExecutor(VorgangsViewModel viewModel, GridControl gridControl)
		{
            this.gridControl = gridControl;
			this.viewModel = viewModel;
		}

		/// <summary>
		/// Read from the main form on every access instead of being stored.
		/// </summary>
		public bool ExecuteOnDoubleClick => GEObüroMain.gbform.ExecuteOnDoubleClick;

		public bool CanExecute(string fieldName)
		{
			var drow = GetRow();

			bool canExecute;
			switch (fieldName)
			{
				case "#VorgangsStatus":
					canExecute = viewModel.SwitchToNextStatusCommand.CanExecute(drow);
					break;

				case "#Dokument":
					canExecute = viewModel.AddOrOpenDocumentCommand.CanExecute(drow);
					break;

				default:
					canExecute = GEObüroMain.gbform.CanExecute(fieldName);
					break;
			}

			return canExecute;
		}

		public void Execute(string tableName, object id)
		{
			var row = GetRow();

			switch (tableName)
			{
				case "GBVorgangsStatus":
					viewModel.SwitchToNextStatusCommand.Execute(row);
					break;

				case "GBDokument":
					viewModel.AddOrOpenDocumentCommand.Execute(row);
					break;

				default:
					GEObüroMain.gbform.Execute(tableName, id);
					break;
			}
		}

		private object GetRow()
		{
			// The focused view must be a GridView for this cast.
			return ((GridView)gridControl.FocusedView).GetFocusedDataRow();
		}
	}
}
