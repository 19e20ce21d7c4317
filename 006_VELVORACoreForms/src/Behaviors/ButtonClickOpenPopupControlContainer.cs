/*
 * Opens a popup container just below a button on each click and closes it when Escape is pressed
 * inside it. Focus moves to the popup after it is shown so that its PreviewKeyDown receives the
 * Escape key.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace VELVORA.Core.Forms.Behaviors
{
    public class ButtonClickOpenPopupControlContainer
    {
        private SimpleButton simpleButton;
        private PopupControlContainer popupContainerControl;
        public ButtonClickOpenPopupControlContainer(SimpleButton simpleButton, PopupControlContainer popupContainer)
        {
            this.simpleButton = simpleButton;
            this.popupContainerControl = popupContainer;
            this.simpleButton.Click += (s, e) => { ShowFilterStatus(); };
            this.popupContainerControl.PreviewKeyDown += PopupContainerControl_PreviewKeyDown;
        }

        private void PopupContainerControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                popupContainerControl.HidePopup();
            }
        }

        private void ShowFilterStatus()
        {
            // Point (0, Height) in button coordinates is the button's bottom-left corner;
            // PointToScreen turns it into the screen position that ShowPopup expects.
            var buttonLocationOnScreen = simpleButton.PointToScreen(new System.Drawing.Point(0, simpleButton.Height));
            popupContainerControl.ShowPopup(buttonLocationOnScreen);

            this.popupContainerControl.Focus();
        }
    }
}
