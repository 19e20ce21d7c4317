/*
 * Invokes an action when a given key is pressed in a control and marks that KeyDown as handled.
 * Only KeyCode is compared, so held modifier keys do not stop the action.
 */
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Behaviors
{
    public class ControlShortCut
    {
        private Action action;
        private Keys shortCutKey;

        public ControlShortCut(Control control, Keys shortCutKey, Action action)
        {
            this.shortCutKey = shortCutKey;
            this.action = action;
            control.KeyDown += OnKeyDown;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == shortCutKey)
            {
                this.action.Invoke();
                e.Handled = true;
            }
        }
    }
}
