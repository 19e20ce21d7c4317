// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ImageComboBoxItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class ImageComboBoxItem {
    public ImageComboBoxItem(string description, object value) { Description = description; Value = value; }
    public string Description { get; set; }
    public object Value { get; set; }
    public override string ToString() => Description;
}
