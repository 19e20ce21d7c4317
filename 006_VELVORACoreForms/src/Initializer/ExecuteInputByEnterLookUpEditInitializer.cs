/*
 * Raises ExecutingInput with the typed text when a GridLookUpEdit popup closes while its view
 * shows no rows. QueryCloseUp records the text only if RowCount is 0, otherwise it records null.
 * Closed raises the event unless the popup was cancelled or nothing was recorded, and then clears
 * the record.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.ComponentModel;

namespace VELVORA.Core.Forms.Initializer {
    public class ExecuteInputByEnterLookUpEditInitializer {
        /// <summary>
        /// Null means the last closing had matching rows or the input was already handled.
        /// </summary>
        private string currentInput;

        public event EventHandler<string> ExecutingInput;

        public ExecuteInputByEnterLookUpEditInitializer(RepositoryItemPopupBase edit) {
            edit.QueryCloseUp += Edit_QueryCloseUp;
            edit.Closed += Edit_Closed;
        }

        private void Edit_QueryCloseUp(object sender, CancelEventArgs e) {
            // The sender must be a GridLookUpEdit. Other popup editors make this cast throw.
            var lookup = (GridLookUpEdit)sender;
            GridView gridView = ((RepositoryItemGridLookUpEditBase)lookup.Properties).View;
            currentInput = gridView.RowCount == 0 ? lookup.Text : null;
        }

        private void Edit_Closed(object sender, ClosedEventArgs e) {
            if (e.CloseMode == PopupCloseMode.Cancel) {
                // On Cancel the recorded text is kept but not raised; the next QueryCloseUp
                // overwrites it.
                return;
            }
            if (currentInput == null) { 
                return;
            }
            ExecutingInput?.Invoke(this, currentInput);
            currentInput = null;
        }
    }
}
