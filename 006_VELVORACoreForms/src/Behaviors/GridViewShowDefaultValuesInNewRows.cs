/*
 * Makes a grid's new-item row behave like a real row as soon as it is focused, and discards that
 * row again if the user leaves it untouched. Focusing the new-item row calls AddNewRow between
 * optional before and after callbacks, and a click on it opens the editor directly.
 * ValidatingEditor notes which row object was edited, and ValidateRow uses that record and a
 * comparison with column defaults to cancel a new row that holds only default values. The record
 * is cleared on every focus change.
 */
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.Core.Data;

namespace VELVORA.Core.Forms.Behaviors
{
    public class GridViewShowDefaultValuesInNewRows
    {
        private readonly GridView gridView;
        private readonly System.Action beforeAddNewRow;
        private readonly System.Action afterAddNewRow;
        private readonly AutoGridColumnManager autoGridColumnManager;
        /// <summary>
        /// Hash code of the focused row object when an editor value was last validated; null means
        /// nothing was edited since the last focus change.
        /// </summary>
        private int? editedRowHashCode;

        public GridViewShowDefaultValuesInNewRows(GridView gridView, System.Action beforeAddNewRow = null, System.Action afterAddNewRow = null, AutoGridColumnManager autoGridColumnManager = null)
        {
            this.gridView = gridView;
            this.beforeAddNewRow = beforeAddNewRow;
            this.afterAddNewRow = afterAddNewRow;
            this.autoGridColumnManager = autoGridColumnManager;
            this.gridView.FocusedRowChanged += FocusedRowChanged_AddNewRowOnFocus;
            this.gridView.ValidateRow += ValidateRow_RejectNewRowIfOnlyDefaultValues;
            this.gridView.ValidatingEditor += GridView_ValidatingEditor;
            this.gridView.Click += GridView_FocusNewRowOnClick;
        }

        /// <summary>
        /// A single click on a new-item row cell focuses that cell and opens its editor right away.
        /// </summary>
        private void GridView_FocusNewRowOnClick(object sender, System.EventArgs e)
        {
            var view = (GridView)sender;
            var args = (DXMouseEventArgs)e;
            var info = view.CalcHitInfo(args.Location);
            if (info.InRowCell && gridView.IsNewItemRow(info.RowHandle))
            {
                view.FocusedRowHandle = info.RowHandle;
                view.FocusedColumn = info.Column;
                view.ShowEditor();
            }
        }

        private void GridView_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            editedRowHashCode = GetFocusedHashCode();
        }

        /// <summary>
        /// Reaching the new-item row by click or keyboard creates the row at once, so default
        /// values become visible.
        /// </summary>
        private void FocusedRowChanged_AddNewRowOnFocus(object sender, FocusedRowChangedEventArgs e)
        {
            var gridView = (GridView)sender;
            if (gridView.IsNewItemRow(gridView.FocusedRowHandle))
            {
                beforeAddNewRow?.Invoke();

                gridView.AddNewRow();
                afterAddNewRow?.Invoke();
            }
            editedRowHashCode = null;
        }

        /// <summary>
        /// The new row is kept if it is already attached to its table, if an editor was validated
        /// on it, or if any column differs from its default. Otherwise CancelUpdateCurrentRow
        /// discards it.
        /// </summary>
        private void ValidateRow_RejectNewRowIfOnlyDefaultValues(object sender, ValidateRowEventArgs e)
        {
            if (e.Row == null)
            {
                return;
            }
            var row = GetRow(e.Row);
            if (row.RowState != DataRowState.Detached)
            {
                return;
            }
            if (IsRowEdited())
            {
                return;
            }
            if (HasRowChanges(row))
            {
                return;
            }
            ((GridView)sender).CancelUpdateCurrentRow();
        }

        /// <summary>
        /// Auto-increment columns are skipped because they are filled in automatically. Example:
        /// with DefaultValue 0, a value of 0 counts as unchanged, but 5 returns true at once.
        /// </summary>
        private bool HasRowChanges(DataRow row)
        {
            foreach (DataColumn column in row.Table.Columns)
            {
                if (!column.AutoIncrement)
                {
                    var val = row[column];
                    if ((val != null && !val.Equals(column.DefaultValue)) || (val == null && val != column.DefaultValue))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Accepts a DataRowView, a DataRowItem or a plain DataRow; any other type makes the final
        /// cast throw InvalidCastException.
        /// </summary>
        private DataRow GetRow(object row)
        {
            if (row is DataRowView dataRowView)
            {
                return dataRowView.Row;
            }
            else if (row is DataRowItem dataRowItem)
            {
                return dataRowItem.Row;
            }
            return (DataRow)row;
        }

        private int? GetFocusedHashCode()
        {
            // Returns null when no row is focused.
            return gridView.GetFocusedRow()?.GetHashCode();
        }

        private bool IsRowEdited()
        {
            // True only if an editor was validated since the last focus change and the same row
            // object is still focused.
            return editedRowHashCode.HasValue && GetFocusedHashCode() == editedRowHashCode;
        }
    }
}
