/*
 * Copies a check-box change in one row to every selected row of a multi-select grid. MouseDown
 * focuses the clicked cell and opens its editor without dropping the current selection.
 * ShownEditor then attaches a one-shot value-changed handler to check editors, and that handler
 * posts the value and writes it into each selected row. The view last seen in ShownEditor is kept
 * in a field for the value handler, and RowUpdating and RowUpdated bracket the bulk write.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    public class GridViewMultiSelectCommitByClickInitializer
    {
        /// <summary>
        /// Set by gridView_ShownEditor and read by repositoryItem_EditValueChanged, so the value
        /// handler acts on the view whose editor was shown last.
        /// </summary>
        private GridView view;
        public event EventHandler RowUpdating;
        public event EventHandler RowUpdated;

        public void Subscribe(GridView gridView)
        {
            gridView.MouseDown -= gridView_MouseDown;
            gridView.MouseDown += gridView_MouseDown;
            gridView.ShownEditor -= gridView_ShownEditor;
            gridView.ShownEditor += gridView_ShownEditor;
        }

        private void gridView_ShownEditor(object sender, EventArgs e)
        {
            view = (GridView)sender;
            BaseEdit ed = view.ActiveEditor;
            if (!IsMultiEditControl(ed))
            {
                return;
            }
            // Detaching first means that showing the same editor again does not add a second
            // handler.
            ed.EditValueChanged -= repositoryItem_EditValueChanged;
            ed.EditValueChanged += repositoryItem_EditValueChanged;
        }

        private void repositoryItem_EditValueChanged(object sender, EventArgs e)
        {
            // Changes in the new-item row are not spread. This return comes before the handler is
            // detached, so the handler stays attached to that editor.
            if (view.IsNewItemRow(view.FocusedRowHandle))
            {
                return;
            }
            BaseEdit ed = sender as BaseEdit;
            // Removed on the first change, so each shown editor spreads at most one change.
            ed.EditValueChanged -= repositoryItem_EditValueChanged;
            if (!IsMultiEditControl(ed))
            {
                return;
            }

            try
            {
                // BeginSort stops the view from re-sorting while cells change, so the row handles
                // read next still point at the same rows until EndSort.
                view.BeginSort();
                OnRowUpdating();
                // The selection is read before the editor is posted, so it reflects the rows that
                // were selected when the value changed.
                var selectedRows = view.GetSelectedRows();
                view.PostEditor();
                view.UpdateCurrentRow();
                object otherValue = ed.EditValue;
                // Example: with rows 2, 5 and 7 selected and the check box in row 5 ticked, the
                // new value is posted to row 5 and then written to all three rows.
                SetValueToRows(view, view.FocusedColumn, selectedRows, otherValue);
            }
            finally
            {
                // Raised in finally, so RowUpdated follows RowUpdating even when posting or
                // writing throws.
                OnRowUpdated();
                view.EndSort();
            }
        }


        /// <summary>
        /// Only CheckEdit counts; other editors get no value spreading and no forwarded click.
        /// </summary>
        private bool IsMultiEditControl(BaseEdit ed) => ed is CheckEdit;

        private void gridView_MouseDown(object sender, MouseEventArgs e)
        {
            var view = sender as GridView;
            if (view == null)
            {
                return;
            }

            GridHitInfo info = view.CalcHitInfo(e.Location);
            if (!info.InRowCell)
            {
                return; // not a cell
            }
            // While Shift or Ctrl is held, the grid's normal selection handling runs unchanged.
            if ((Control.ModifierKeys & (Keys.Shift | Keys.Control)) > 0)
            {
                return; // whole row select
            }
            int[] selectedRows = view.GetSelectedRows();
            if (selectedRows.Length <= 1)
            {
                return; // not multi-select
            }
            if (!(new List<int>(selectedRows)).Contains(info.RowHandle))
            {
                return; // clicked row is not among multi-selected rows
            }

            // select the clicked cell without clearing a current multi-select (deferred until editor's edit value is changed)
            view.FocusedRowHandle = info.RowHandle;
            view.FocusedColumn = info.Column;
            view.ShowEditor();

            // When the editor opens on mouse down, the same click is forwarded to the check box so
            // it toggles at once. The event is then marked handled so the grid does not process
            // the click itself.
            if (IsMultiEditControl(view.ActiveEditor) && view.OptionsBehavior.EditorShowMode == EditorShowMode.MouseDown)
            {
                // forward MouseDown
                BaseEdit ed = view.ActiveEditor;
                if (ed != null)
                {
                    ed.SendMouse(ed.PointToClient(
                        view.GridControl.PointToScreen(e.Location)), e.Button);
                    DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                }
            }
        }

        private void SetValueToRows(GridView view, GridColumn column, int[] rows, object editValue)
        {
            // With a single selected row there is nothing to spread, because the focused cell
            // already holds the posted value.
            if (rows.Length <= 1)
            {
                return;
            }
            try
            {
                // BeginDataUpdate batches the writes so the view refreshes once at EndDataUpdate,
                // which the finally block guarantees.
                view.BeginDataUpdate();
                for (int i = 0; i < rows.Length; i++)
                {
                    view.SetRowCellValue(rows[i], column, editValue);
                }
            }
            finally
            {
                view.EndDataUpdate();
            }
        }

        private void OnRowUpdating()
        {
            RowUpdating?.Invoke(this, EventArgs.Empty);
        }
        private void OnRowUpdated()
        {
            RowUpdated?.Invoke(this, EventArgs.Empty);
        }
    }
}
