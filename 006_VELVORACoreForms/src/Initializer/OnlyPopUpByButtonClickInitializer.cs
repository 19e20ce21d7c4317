/*
 * Limits a DevExpress popup editor so its dropdown opens only after a combo-button click or a key
 * press. A one-shot CanOpenPopup flag is set by those events and cleared on Leave. QueryPopUp
 * consumes the flag and cancels any popup request that arrives while it is down.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System.ComponentModel;

namespace VELVORA.Core.Forms.Initializer {
    public class OnlyPopUpByButtonClickInitializer {
        bool CanOpenPopup;
        private readonly RepositoryItemPopupBase repository;

        public OnlyPopUpByButtonClickInitializer(RepositoryItemPopupBase repository) {
            this.repository = repository;
            repository.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.repository.QueryPopUp += Properties_QueryPopUp;
            this.repository.ButtonClick += Properties_ButtonClick;
            this.repository.KeyDown += (_, __) => { CanOpenPopup = true; };
            this.repository.Leave += (_, __) => { CanOpenPopup = false; };
        }

        void Properties_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e) {
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
            {
                CanOpenPopup = true;
                ((PopupBaseEdit)sender).ShowPopup();
            }
        }

        void Properties_QueryPopUp(object sender, CancelEventArgs e) {
            if (!CanOpenPopup) {
                e.Cancel = true;
                return;
            }
            // Clearing the flag here lets each arming open one popup; the next request must be
            // armed again.
            CanOpenPopup = false;
        }

    }

}
