/*
 * Makes a non-modal child form act like a modal one by disabling the direct child controls of the
 * parent form while the child is loaded. Controls that were already disabled are remembered and
 * stay disabled when the child is disposed and the rest are enabled again.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Behaviors
{
    public class MakeFormModal
    {
        /// <summary>
        /// Controls already disabled before the child loaded; re-enabling skips them.
        /// </summary>
        private List<Control> disabledControls = new List<Control>();

        public MakeFormModal(Form child, Control parentControl)
        {
            // A control that is not itself a form is replaced by the form that contains it.
            if (!(parentControl is Form))
            {
                parentControl = parentControl.FindForm();
            }

            ClearDisabledControls();

            EventHandler onLoad = null;
            // The handler removes itself, so the disabling happens only on the first Load.
            onLoad = (sender, e) =>
            {
                child.Load -= onLoad;
                EnableControlsInParent(parentControl, false);
            };
            child.Load += onLoad;
            child.Disposed += (_, __) =>
            {
                EnableControlsInParent(parentControl, true);
                ClearDisabledControls();
            };
        }

        private void ClearDisabledControls()
        {
            disabledControls.Clear();
        }

        /// <summary>
        /// Only direct children are touched. Example: with A enabled and B disabled, loading
        /// disables A and records B; disposing enables A and leaves B disabled.
        /// </summary>
        private void EnableControlsInParent(Control control, bool enabled)
        {
            foreach (Control child in control.Controls)
            {
                if (!enabled && !child.Enabled)
                {
                    disabledControls.Add(child);
                }
                else if (enabled && disabledControls.Contains(child))
                {
                    continue;
                }
                else
                {
                    child.Enabled = enabled;
                }
            }
        }
    }
}
