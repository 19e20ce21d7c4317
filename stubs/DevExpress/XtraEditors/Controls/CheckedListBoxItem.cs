// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.CheckedListBoxItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class CheckedListBoxItem {
    CheckState checkState;
    public CheckedListBoxItem(object value) { Value = value; }
    public CheckedListBoxItem(object value, string description) { Value = value; Description = description; }
    public CheckedListBoxItem(object value, string description, CheckState checkState, bool enabled) { Value = value; Description = description; this.checkState = checkState; Enabled = enabled; }
    public object Value { get; set; }
    public string Description { get; set; }
    public bool Enabled { get; set; } = true;
    public object Tag { get; set; }
    internal CheckedListBoxControl Owner { get; set; }
    public CheckState CheckState { get => checkState; set { checkState = value; var i = Owner?.BaseItems.IndexOf(this) ?? -1; if (i >= 0) Owner.SetItemCheckState(i, value); } }
    public override string ToString() => Description ?? Convert.ToString(Value);
}
