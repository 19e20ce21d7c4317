/*
 * Prepares a DurationEdit: the empty item is hidden, the fourth entry is preselected, and if
 * validation leaves nothing selected the first entry is restored. When a reminder check edit is
 * given, the editor's Enabled is data-bound to that check's Checked.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraScheduler.UI;

namespace VELVORA.Core.Forms.Initializer {
    public class DurationEditInitializer {
        public DurationEditInitializer(DurationEdit durationEdit, CheckEdit checkReminder = null) {
            if (checkReminder != null) {
                durationEdit.DataBindings.Add("Enabled", checkReminder, "Checked");
            }
            durationEdit.Properties.ShowEmptyItem = false;
            durationEdit.SelectedIndex = 3;
            durationEdit.Validated += (_, e) => {
                // SelectedIndex -1 means no entry matches the current value, so index 0 is set to
                // keep a selection.
                if (durationEdit.SelectedIndex < 0)
                    durationEdit.SelectedIndex = 0;
            };
        }
    }
}
