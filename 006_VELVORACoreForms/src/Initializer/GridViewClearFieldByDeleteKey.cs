/*
 * Lets the Delete key open the in-place editor of a focused grid-lookup cell. Setup is skipped for
 * read-only views. Otherwise the view switches to cell selection without focused-row highlighting
 * and handles KeyDown. A plain Delete on a single selected cell goes to ShowEditorByKey, but only
 * in an enabled, editable view with cell focus and no open editor, and only for grid-lookup
 * columns.
 */
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    public class GridViewClearFieldByDeleteKey
    {
        public GridViewClearFieldByDeleteKey(GridView view)
        {
            if (view.OptionsBehavior.ReadOnly) return;

            view.KeyDown += GridControl1_KeyDown;
            view.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect; // https://supportcenter.devexpress.com/ticket/details/t1107738/grid-view-how-to-hide-the-white-focus-rectangle
            view.OptionsSelection.EnableAppearanceFocusedRow = false;
        }

        private void GridControl1_KeyDown(object sender, KeyEventArgs e)
        {
            var view = (GridView)sender;

            if (view.GetSelectedCells().Length > 1) return;

            if (e.KeyCode != Keys.Delete || e.Alt || e.Shift || e.Control) return;

            // Read-only is checked again here because it can change after construction.
            if (view.OptionsBehavior.ReadOnly) return;
            if (!view.GridControl.Enabled) return;
            if (view.FocusRectStyle != DrawFocusRectStyle.CellFocus) return;

            if (view.ActiveEditor != null) return;

            var focusedColumn = view.FocusedColumn;

            if (focusedColumn.ReadOnly) return;
            if (!(focusedColumn.ColumnEdit is RepositoryItemGridLookUpEditBase)) return;
            // BeginInvoke defers opening the editor until this key event has finished; Handled
            // marks the key as consumed.
            view.GridControl.BeginInvoke(new Action(() => view.ShowEditorByKey(e)));
            e.Handled = true;
        }
    }
}
