/*
 * Routes grid executions for the Terminliste view. The time columns "Von" and "Bis" open the
 * focused appointment through the view model's command, and all other fields go to the default
 * executor.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;

namespace VELVORA.GEObüro.Auftrag.Terminliste
{
	public class TerminlisteExecutor : IExecutor
	{
		private readonly TerminlisteViewModel viewModel;
		private readonly GridControl gridControl;
		private readonly IExecutor defaultExecutor;

		public TerminlisteExecutor(TerminlisteViewModel viewModel, GridControl gridControl, IExecutor defaultExecutor)
		{
			this.viewModel = viewModel;
			this.gridControl = gridControl;
			this.defaultExecutor = defaultExecutor;
		}

		public bool ExecuteOnDoubleClick => defaultExecutor.ExecuteOnDoubleClick;

		public bool CanExecute(string fieldName)
		{
			// The focused row is read before branching, even when the default executor ends up
			// handling the field.
			var row = GetRow();

			if(!IsZeitSpalte(fieldName))
			{
				return defaultExecutor.CanExecute(fieldName);
			}
			else
			{
				return viewModel.OpenAppointmentCommand.CanExecute(row);
			}
		}

		public void Execute(string tableName, object id)
		{
			var row = GetRow();

			if(IsZeitSpalte(tableName))
			{
				// Command.Execute receives the focused DataRow, and the command refuses a null row
				// through its CanExecute.
				Command.Execute(viewModel.OpenAppointmentCommand, row);
			}
			else
			{
				defaultExecutor.Execute(tableName, id);
			}
		}

		private bool IsZeitSpalte(string fieldName)
		{
			return fieldName == "Von"
				|| fieldName == "Bis";
		}

		private object GetRow() => ((GridView)gridControl.FocusedView).GetFocusedDataRow();
	}
}
