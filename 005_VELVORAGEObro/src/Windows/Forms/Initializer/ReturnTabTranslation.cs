/*
 * Turns a plain Return key into a Tab, moving focus to the next control, when the
 * ReturnTabTranslation setting is on. ProcessingReturnCmdKey follows the active-control chain of
 * nested containers down from the given control to the focused one before deciding.
 */
using DevExpress.XtraEditors;
using System;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    public class ReturnTabTranslation
    {
        private Boolean IsTabCompatible(Control c)
        {
            // Controls that use Return themselves keep it: buttons, rich text, memo fields,
            // browsers and text boxes that accept Return.
            return (c is Button ||
                    c is SimpleButton ||
                    c is RichTextBox ||
                    (c is TextBox textBox && textBox.AcceptsReturn) ||
                    c is MemoEdit ||
                    c is WebBrowser) == false;
        }

        public Boolean ProcessingReturnCmdKey(ref Message msg, Keys keyData, Control c)
        {
            if (GEObüroMain.GBEinstellungen.ReturnTabTranslation &&
                keyData == Keys.Return &&
                Control.ModifierKeys == Keys.None)
            {
                // The loop stops at the first non-container, or at a focused control that needs
                // Return. In both cases the key is left unhandled.
                while (c != null)
                {
                    if (c.Focused)
                    {
                        if (IsTabCompatible(c) == false) break;

                        c.Invoke(new Action(() => ChangeFocusToNextControl()));

                        // True tells the caller the key was handled, so the Return itself is not
                        // processed further.
                        return true;
                    }

                    if (!(c is ContainerControl container)) break;

                    c = container.ActiveControl;
                }
            }

            return false;
        }

        private void ChangeFocusToNextControl()
        {
            SendKeys.SendWait("{TAB}");
        }
    }
}
