// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ImageComboBoxItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class ImageComboBoxItem {
    public ImageComboBoxItem() { }
    public ImageComboBoxItem(string description, object value) { Description = description; Value = value; }
    public ImageComboBoxItem(string description, object value, int imageIndex) : this(description, value) { ImageIndex = imageIndex; }
    public string Description { get; set; }
    public object Value { get; set; }
    public int ImageIndex { get; set; } = -1;
    public override string ToString() => Description;
}
