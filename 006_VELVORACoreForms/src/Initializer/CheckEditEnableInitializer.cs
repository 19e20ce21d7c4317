/*
 * Keeps the given controls enabled only while the check edit is checked. The state is applied once
 * at construction and again on every CheckedChanged, and it mirrors CheckEditDisableInitializer.
 */
using DevExpress.XtraEditors;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer {
    public class CheckEditEnableInitializer {
        public CheckEditEnableInitializer(CheckEdit edit, params Control[] controls) {
            EnableControls(controls, edit.Checked);
            edit.CheckedChanged += delegate {
                EnableControls(controls, edit.Checked);
            };
        }

        private void EnableControls(IEnumerable<Control> controls, bool enable) {
            foreach (var c in controls) {
                c.Enabled = enable;
            }
        }
    }
}
