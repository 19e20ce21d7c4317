/*
 * Binds a shortcut key (F11 unless another is given) on a control to a scan dialog and delivers
 * the scanned code into the UI. The constructor stores the target control, the optional bar
 * manager, the insert callback and the form settings, then wires the key through ControlShortCut
 * so each press runs ScanCode. ScanCode records the active bar edit item and the focused control
 * before the dialog takes focus. It minimizes an owning form while the dialog is open and restores
 * its window state afterwards. A non-blank result goes to the insert callback first; if there is
 * no callback or it returns false, the code is pasted through the clipboard with a simulated
 * Ctrl+V.
 */
using DevExpress.XtraBars;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms.Behaviors.Helper;
using VELVORA.Core.Forms.Extensions;
using VELVORA.GEObüro.Forms.Initializer;
using NLog;
using System;
using System.Windows.Forms;
using static VELVORA.Core.Extensions.BrimetoAnalyticsLogExtensions;

namespace VELVORA.Core.Forms.Behaviors
{
    public class BarCodeScannerByKey
    {
        private Control controlAssignShortCut;
        private Func<string, bool> insertText;
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private BarManager barManger;
        private IFormSettingsInitializer formSettings;

        public BarCodeScannerByKey(Control controlAssignShortCut, BarManager barManger = null, Keys shortCutKey = Keys.F11, Func<string, bool> insertText = null, IFormSettingsInitializer formSettings = null)
        {
            this.formSettings = formSettings;
            this.barManger = barManger;
            this.insertText = insertText;
            this.controlAssignShortCut = controlAssignShortCut;
            var action = new Action(() => { ScanCode(); });
            // The ControlShortCut instance is not stored; the KeyDown subscription it adds to the
            // control keeps it alive.
            _ = new ControlShortCut(controlAssignShortCut, shortCutKey, action);
        }

        private void ScanCode()
        {
            Logger.LogOpen("BarcodeScanner");

            // Both are read before ShowDialog because the dialog moves focus away; they decide
            // where the code lands afterwards.
            var activeEditItemLink = barManger?.ActiveEditItemLink;
            var focusedControl = controlAssignShortCut?.FindFocusedControl();

            using (var barcodeScannerForm = new BarCodeScanForm())
            {
                formSettings?.Assign(barcodeScannerForm);

                var owner = controlAssignShortCut as Form;
                barcodeScannerForm.Icon = owner?.Icon;
                // For a control that is not a form this falls back to Normal, but the value is
                // only applied when owner is non-null.
                var ownerState = owner?.WindowState ?? FormWindowState.Normal;
                if (owner != null) owner.WindowState = FormWindowState.Minimized;

                if (barcodeScannerForm.ShowDialog() == DialogResult.OK &&
                    !String.IsNullOrWhiteSpace(barcodeScannerForm.CodeText))
                {
                    if (owner != null) owner.WindowState = ownerState;

                    activeEditItemLink?.Focus();
                    // A missing callback gives null, which is not equal to true, so the clipboard
                    // path below is taken.
                    var isTextInserted = insertText?.Invoke(barcodeScannerForm.CodeText) == true;
                    if (!isTextInserted)
                    {
                        var clipboard = new ClipboardAccess();
                        clipboard.SetDataObject(barcodeScannerForm.CodeText, true);

                        // If a bar edit item was active it already got focus above, so focus goes
                        // back to the control only otherwise; ^v then pastes into whatever has
                        // focus.
                        if (activeEditItemLink == null)
                        {
                            focusedControl?.Focus();
                        }
                        SendKeys.SendWait("^v");
                    }
                }
                else
                {
                    // On cancel or a blank result only the owner's window state is restored and
                    // nothing is inserted.
                    if (owner != null) owner.WindowState = ownerState;
                }
            }
        }
    }
}
