// Stand-in for DevExpress (DevExpress.XtraEditors.CheckButton): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class CheckButton : SimpleButton {
    bool isChecked;
    /// <summary>Buttons of one parent with the same group index (0 or more) check each other out; -1 is no group.</summary>
    public int GroupIndex { get; set; } = -1;
    public bool Checked {
        get => isChecked;
        set {
            if (isChecked == value) return;
            isChecked = value;
            if (value && GroupIndex >= 0 && Parent != null)
                foreach (var other in Parent.Controls.OfType<CheckButton>().Where(b => b != this && b.GroupIndex == GroupIndex)) other.Checked = false;
            CheckedChanged?.Invoke(this, EventArgs.Empty);
        }
    }
    /// <summary>A click toggles the button; in a group it only checks it.</summary>
    protected override void OnClick(EventArgs e) { Checked = GroupIndex >= 0 || !Checked; base.OnClick(e); }
    public event EventHandler CheckedChanged;
}
