/*
 * Tracks what the user picks in a grid lookup editor during one popup session and hands it out as
 * SelectedItem. Entering the editor clears both values. QueryCloseUp, which runs before Closed,
 * records the named column of the focused row, or of row 0 when no row is focused. Closed then
 * publishes that value, raises SelectedItemChanged and empties the editor again.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.ComponentModel;
using System.Data;

namespace VELVORA.Core.Forms.Initializer
{
    public class SelectFirstByEnterLookUpEditInitializer
    {
        private readonly string columnName;
        /// <summary>
        /// Holds the pending value between QueryCloseUp and Closed; SelectedItem is the published
        /// copy.
        /// </summary>
        private Object selectedItem;

        public event EventHandler SelectedItemChanged;

        public object SelectedItem { get; private set; }

        public SelectFirstByEnterLookUpEditInitializer(RepositoryItemPopupBase edit, string columnName)
        {
            this.columnName = columnName;
            edit.Enter += Edit_Enter;
            edit.QueryCloseUp += Edit_QueryCloseUp;
            edit.Closed += Edit_Closed;
        }

        protected virtual void OnSelectedItemChanged()
        {
            SelectedItemChanged?.Invoke(this, EventArgs.Empty);
        }
        
        private void Edit_Enter(object sender, EventArgs e)
        {
            SelectedItem = null;
            selectedItem = null;
        }

        private void Edit_QueryCloseUp(object sender, CancelEventArgs e)
        {
            // The sender is cast to GridLookUpEdit, so the repository item must belong to that
            // editor type.
            var view = ((GridLookUpEdit)sender).Properties.View;
            if (view.RowCount > 0)
            {
                // A negative handle means no data row is focused, so the first row is taken.
                var value = view.FocusedRowHandle < 0
                    ? view.GetRow(0)
                    : view.GetRow(view.FocusedRowHandle);
                var row = value as DataRowView;
                selectedItem = row[columnName];
            }
            else
            {
                selectedItem = null;
            }
        }

        private void Edit_Closed(object sender, ClosedEventArgs e)
        {
            var edit = (GridLookUpEdit)sender;
            // An immediate or cancelled close leaves the selection untouched.
            if (e.CloseMode == PopupCloseMode.Immediate || e.CloseMode == PopupCloseMode.Cancel)
            {
                return;
            }
            // The recorded value is written into the editor only when it has none, so
            // SelectedItemChanged handlers see a filled editor.
            if (edit.EditValue == null)
            {
                edit.EditValue = selectedItem;
            }
            SelectedItem = selectedItem;
            OnSelectedItemChanged();
            // The editor is cleared after notification, so the next session starts empty.
            edit.EditValue = null;
            selectedItem = null;
        }
    }
}
