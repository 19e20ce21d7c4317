// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.RadioGroupItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class RadioGroupItem {
    public RadioGroupItem() { }
    public RadioGroupItem(object value, string description) { Value = value; Description = description; }
    public object Value { get; set; }
    public string Description { get; set; }
    public bool Enabled { get; set; } = true;
    public override string ToString() => Description ?? Value?.ToString() ?? "";
}
