/*
 * Keeps the given controls disabled while the check edit is checked and enabled while it is
 * unchecked. The state is applied once at construction and again on every CheckedChanged.
 */
using DevExpress.XtraEditors;
using System.Collections.Generic;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer {
    public class CheckEditDisableInitializer {
        public CheckEditDisableInitializer(CheckEdit edit, params Control[] controls) {
            DisableControls(controls, !edit.Checked);
            edit.CheckedChanged += delegate {
                DisableControls(controls, !edit.Checked);
            };
        }

        /// <summary>
        /// Despite its name, this method receives the negated Checked value, so true enables the
        /// controls.
        /// </summary>
        private void DisableControls(IEnumerable<Control> controls, bool enable) {
            foreach (var c in controls) {
                c.Enabled = enable;
            }
        }
    }
}
