/*
 * Sizes the columns of a grid lookup's popup to their content each time the popup opens. The
 * handler casts the sender to GridLookUpEdit, so it only suits repository items whose editors are
 * GridLookUpEdit.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

namespace VELVORA.Core.Forms.Initializer
{
    public class RepositoryItemGridLookUpPopUpWithBestFitInitializer
    {
        public RepositoryItemGridLookUpPopUpWithBestFitInitializer(RepositoryItemPopupBase edit)
        {
            edit.Popup += RepositorItem_Popup_ForBestFit;
        }

        void RepositorItem_Popup_ForBestFit(object sender, EventArgs e)
        {
            var edit = (GridLookUpEdit)sender;
            edit.Properties.View.BestFitColumns();
        }
    }
}
