/*
 * Runs a command on the selected rows when a chosen key is pressed in a grid. The ProcessGridKey
 * handler, attached in the constructor, acts only if the focused view is the given view, or any
 * view when none is given. It also requires that the key matches without Alt or Shift, no cell
 * editor is open, and a selection exists. It then passes the selected row objects to
 * Command.Execute and marks the key as handled.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Commands;
using VELVORA.Core.Forms.Extensions;

namespace VELVORA.Core.Forms.Initializer
{
	public class GridControlKeyCommandInitializer
	{
		private readonly Keys pressedKey;

		public GridControlKeyCommandInitializer(GridControl gridControl, Keys pressedKey, IDefaultCommand command, GridView view = null)
		{
			this.pressedKey = pressedKey;

			gridControl.ProcessGridKey += (sender, e) =>
			{
				var gridView = (GridView)gridControl.FocusedView;

				if (view == null || gridView == view)
				{
					if (this.IsCorrectKey(e) && this.IsEditorClosed(gridView) && this.IsSingleRowSelected(gridView))
					{
						var objects = this.GetSelectedRowObjects(gridView);
						Command.Execute(command, objects);
						e.Handled = true;
					}
				}
			};
		}

		private bool IsCorrectKey(KeyEventArgs e)
		{
			// Control is not checked, so Ctrl plus the key also triggers the command.
			return e.KeyCode == pressedKey && !e.Alt && !e.Shift;
		}

		private bool IsEditorClosed(GridView view)
		{
			return view.ActiveEditor == null;
		}

		private bool IsSingleRowSelected(GridView view)
		{
			// Passes with one or more selected rows: in RowSelect mode any selection counts, in
			// other modes at least one fully selected row is needed.
			return view.GetSelectedRows().Length > 0 && (view.OptionsSelection.MultiSelectMode == GridMultiSelectMode.RowSelect || view.GetFullSelectedRowCount() > 0);
		}

		private IEnumerable<object> GetSelectedRowObjects(GridView view)
		{
			// ToList reads the row objects now, so the command receives a fixed list rather than a
			// query over the grid.
			return view.GetSelectedRows().Select(r => view.GetRow(r)).ToList();
		}
	}
}
