/*
 * Deletes the selected rows of a grid when Delete is pressed without Alt or Shift and no cell
 * editor is open, then raises RowsDeleted with the view as sender. An optional view limits this to
 * that focused view, and an optional isDeletable callback can veto the deletion.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core.Forms.Extensions;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    public class GridControlDeleteRowsByKeyInitializer
    {
        public event EventHandler RowsDeleted;

        public GridControlDeleteRowsByKeyInitializer(GridControl gridControl, GridView view = null, Func<bool> isDeletable = null)
        {
            gridControl.ProcessGridKey += (object sender, KeyEventArgs e) =>
            {
                var gridView = gridControl.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView;
                var grid = gridControl.FocusedView as GridView;

                if (gridView != null)
                {
                    if (view is null || gridView == view)
                    {
                        if (e.KeyCode == Keys.Delete && !e.Alt && !e.Shift && gridView.ActiveEditor == null)
                        {
                            // Column views that are not GridViews skip these checks; a GridView
                            // must allow row deletion and either use row multi-select or have at
                            // least one fully selected row.
                            if (grid == null || (grid.OptionsBehavior.AllowDeleteRows != DevExpress.Utils.DefaultBoolean.False &&
                                (grid.OptionsSelection.MultiSelectMode == GridMultiSelectMode.RowSelect || grid.GetFullSelectedRowCount() > 0)))
                            {
                                if (isDeletable == null || isDeletable.Invoke())
                                {
                                    gridView.DeleteSelectedRows();
                                    RowsDeleted?.Invoke(gridView, EventArgs.Empty);
                                    // After deleting, pending edits of the current row are
                                    // cancelled and the key is marked handled.
                                    gridView.CancelUpdateCurrentRow();
                                    e.Handled = true;
                                }
                            }
                        }
                    }
                }
            };
        }
    }
}
