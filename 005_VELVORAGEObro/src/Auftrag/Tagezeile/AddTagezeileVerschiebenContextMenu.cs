/*
 * Adds a "Verschieben ..." entry to the grid's context menu. The entry hands the currently
 * selected rows to the view model's MoveToAuftragCommand as a DataRow array.
 */
using VELVORA.Core.Forms.Extensions;
using VELVORA.GEObüro.Factories;
using VELVORA.GEObüro.Windows.Forms.Controls;
using System.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Auftrag.Tagezeile
{
	internal class AddTagezeileVerschiebenContextMenu
	{
		public AddTagezeileVerschiebenContextMenu(DefaultGridControlWithBar control, TagezeileViewModel viewModel)
		{
			ContextMenu contextMenu = control.GridControl.CreateOrGetContextMenu();
			contextMenu.AddSeparator("Stunden");
			// The parameter lambda runs when the command is invoked, so it always reads the
			// selection at that moment.
			contextMenu.MenuItems.AddCommand(
				"Verschieben ...",
				null,
				viewModel.MoveToAuftragCommand,
				o => GetSelectedItems(control));
			// Re-evaluating CanExecute each time the menu opens keeps the entry's enabled state in
			// step with the current selection.
			contextMenu.Popup += (_, __) =>
			{
				viewModel.MoveToAuftragCommand.RaiseCanExecuteChanged();
			};
		}

		/// <summary>
		/// Converts the grid's selected row handles into their DataRows, preserving the order the
		/// grid reports them in.
		/// </summary>
		private DataRow[] GetSelectedItems(DefaultGridControlWithBar control)
		{
			var rows = control.GridView.GetSelectedRows();
			var list = new System.Collections.Generic.List<DataRow>();
			foreach(var rowIndex in rows)
			{
				var selectedRow = control.GridView.GetDataRow(rowIndex);
				list.Add(selectedRow);
			}

			return list.ToArray();
		}
	}
}
