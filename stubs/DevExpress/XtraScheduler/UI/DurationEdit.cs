// Stand-in for DevExpress (DevExpress.XtraScheduler.UI.DurationEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors;

namespace DevExpress.XtraScheduler.UI;

public class DurationEdit : LookUpEdit {
    public int SelectedIndex { get => Combo.SelectedIndex; set => Combo.SelectedIndex = value; }
}
