/*
 * Lets F4 open a popup editor in a grid and Enter close it. F4 works both in an open editor and on
 * a focused grid cell with no editor open. In the second case, the grid handler shows the cell's
 * editor first and then opens its popup.
 */
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;
using Keys = System.Windows.Forms.Keys;

namespace VELVORA.Core.Forms.Behaviors
{
    public class PopupContainerOpenByF4CloseByEnter
    {
        public PopupContainerOpenByF4CloseByEnter(RepositoryItemPopupBase edit, GridView gridView)
        {
            // Enter replaces the default close-up key of this repository item.
            edit.CloseUpKey = new KeyShortcut(Keys.Return);
            edit.KeyDown += edit_KeyDown_For_ShowPopup;
            gridView.KeyDown += GridView_KeyDown;
        }

        /// <summary>
        /// Handles F4 on the grid itself when the focused cell is not yet in edit mode.
        /// </summary>
        private void GridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode != Keys.F4)
            {
                return;
            }
            var gridView = (GridView)sender;
            // Read-only or otherwise non-editable cells are left alone.
            if (!gridView.CanShowEditor)
            {
                return;
            }
            // weil die Methode auch bei RepositoryItem.KeyDown ausgeführt wird
            if (gridView.ActiveEditor != null)
            {
                return;
            }
            // Only columns whose repository item is a popup type get this treatment.
            if (gridView.FocusedColumn.ColumnEdit is RepositoryItemPopupBase)
            {
                gridView.ShowEditor();
                if (gridView.ActiveEditor is PopupBaseEdit edit)
                {
                    if (!edit.IsPopupOpen)
                    {
                        edit.ShowPopup();
                        // The key counts as handled only when a popup was actually opened.
                        e.Handled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Inside an open editor, F4 is consumed and opens the popup.
        /// </summary>
        private void edit_KeyDown_For_ShowPopup(object sender, KeyEventArgs e)
        {
            var edit = (PopupBaseEdit)sender;
            if (e.KeyCode == Keys.F4)
            {
                e.Handled = true;
                edit.ShowPopup();
            }
        }
    }
}
