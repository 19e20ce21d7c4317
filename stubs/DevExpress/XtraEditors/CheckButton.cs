// Stand-in for DevExpress (DevExpress.XtraEditors.CheckButton): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class CheckButton : SimpleButton {
    bool isChecked;
    public bool Checked { get => isChecked; set { if (isChecked == value) return; isChecked = value; CheckedChanged?.Invoke(this, EventArgs.Empty); } }
    protected override void OnClick(EventArgs e) { Checked = !Checked; base.OnClick(e); }
    public event EventHandler CheckedChanged;
}
