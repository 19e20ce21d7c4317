/*
 * Each time the search lookup editor opens its popup, this walks the popup window's controls. In
 * every SearchEditLookUpPopup it hides one layout item, chosen by fixed position: the second item
 * of the second group inside the first item of the popup's first layout control.
 */
using DevExpress.Utils.Win;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Editors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using System;

namespace VELVORA.Core.Forms.Initializer
{
    public class SearchLookUpEditHideFindButton
    {
        public SearchLookUpEditHideFindButton(RepositoryItemSearchLookUpEdit edit)
        {
            edit.Popup += edit_Popup;
        }

        private void edit_Popup(object sender, EventArgs e)
        {
            foreach (var o in (sender as IPopupControl).PopupWindow.Controls)
            {
                var popup = o as SearchEditLookUpPopup;
                if (popup != null)
                {
                    // The casts and indexes rely on that exact layout; any other arrangement makes
                    // them throw or hide a different item.
                    var layoutControl = (LayoutControl)popup.Controls[0];
                    ((LayoutControlGroup)((BaseItemCollection)((LayoutControlGroup)((BaseItemCollection)layoutControl.Items)[0]).Items)[1]).Items[1].Visibility = LayoutVisibility.Never;
                }
            }
        }
    }
}
