// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ImageComboBoxItemCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class ImageComboBoxItemCollection : DevExpress.XtraEditors.Repository.ComboBoxItemCollection {
    /// <summary>An item for each value of the enum, shown by its name.</summary>
    public void AddEnum(Type enumType) { foreach (var value in Enum.GetValues(enumType)) Add(new ImageComboBoxItem(Enum.GetName(enumType, value), value)); }
    /// <summary>Adds an item with the text, value and image index given.</summary>
    public void Add(string description, object value, int imageIndex) => Add(new ImageComboBoxItem(description, value, imageIndex));
    public ImageComboBoxItem GetItem(object value) => this.OfType<ImageComboBoxItem>().FirstOrDefault(i => Equals(i.Value, value));
    public new ImageComboBoxItem this[int index] { get => (ImageComboBoxItem)base[index]; set => base[index] = value; }
}
