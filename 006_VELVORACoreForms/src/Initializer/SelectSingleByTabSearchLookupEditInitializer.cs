/*
 * Lets Tab in a search lookup popup pick the only listed row. On each popup it turns on key
 * preview for the form and hooks KeyUp once; Tab focuses row 0 and closes the popup.
 */
using DevExpress.Utils.Win;
using DevExpress.XtraEditors.Popup;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    public class SelectSingleByTabSearchLookupEditInitializer
    {
        public SelectSingleByTabSearchLookupEditInitializer(DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit edit)
        {
            edit.Popup += Edit_Popup;
        }

        private void Edit_Popup(object sender, EventArgs e)
        {
            var popupForm = (sender as IPopupControl).PopupWindow as PopupSearchLookUpEditForm;
            popupForm.KeyPreview = true;
            // Removing before adding keeps a single subscription when the form is reused.
            popupForm.KeyUp -= popupForm_KeyUp;
            popupForm.KeyUp += popupForm_KeyUp;
        }

        private void popupForm_KeyUp(object sender, KeyEventArgs e)
        {
            var popupForm = sender as PopupSearchLookUpEditForm;
            if (e.KeyData == Keys.Tab)
            {
                var view = popupForm.OwnerEdit.Properties.View;
                // With zero or several rows, Tab is left to normal handling here.
                if (view.RowCount == 1)
                {
                    view.FocusedRowHandle = 0;
                    popupForm.OwnerEdit.ClosePopup();
                }
            }
        }
    }
}
