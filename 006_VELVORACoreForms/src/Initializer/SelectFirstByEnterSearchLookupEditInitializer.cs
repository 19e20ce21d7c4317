/*
 * Lets Return in a search lookup popup pick the first listed row. On each popup it turns on key
 * preview for the popup form and hooks KeyUp; on Return it focuses row 0 and closes the popup.
 */
using DevExpress.Utils.Win;
using DevExpress.XtraEditors.Popup;
using VELVORA.Core.Forms.Initializer;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    public class SelectFirstByEnterSearchLookupEditInitializer
    {
        public SelectFirstByEnterSearchLookupEditInitializer(DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit edit)
        {
            edit.Popup += Edit_Popup;
        }

        private void Edit_Popup(object sender, EventArgs e)
        {
            var popupForm = (sender as IPopupControl).PopupWindow as PopupSearchLookUpEditForm;
            if (popupForm == null)
            {
                return;
            }
            // Key preview lets the form receive keys before its focused child control does.
            popupForm.KeyPreview = true;
            // Removing before adding keeps a single subscription when the same form pops up again.
            popupForm.KeyUp -= popupForm_KeyUp;
            popupForm.KeyUp += popupForm_KeyUp;
        }

        private void popupForm_KeyUp(object sender, KeyEventArgs e)
        {
            var popupForm = sender as PopupSearchLookUpEditForm;
            if (popupForm == null)
            {
                return;
            }
            if (e.KeyData == Keys.Return)
            {
                var view = popupForm.OwnerEdit.Properties.View;
                // Row handle 0 is the first row, wherever the focus was before.
                view.FocusedRowHandle = 0;
                popupForm.OwnerEdit.ClosePopup();
            }
        }
    }
}
