// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemImageComboBox : RepositoryItemComboBox {
    public RepositoryItemImageComboBox() { TextEditStyle = TextEditStyles.DisableTextEditor; Items.Changed += (s, e) => OnChanged(); }
    public new ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
    /// <summary>An item for each value of the enum, shown as its type converter writes it; the item values are ints when addEnumeratorIntegerValues is set.</summary>
    public void AddEnum(Type enumType, bool addEnumeratorIntegerValues) {
        var converter = TypeDescriptor.GetConverter(enumType);
        foreach (var value in Enum.GetValues(enumType)) Items.Add(new ImageComboBoxItem(converter.ConvertToString(value), addEnumeratorIntegerValues ? Convert.ToInt32(value) : value));
    }
    public void AddEnum(Type enumType) => AddEnum(enumType, false);
    /// <summary>The description of the item that holds the value.</summary>
    public override string GetDisplayText(object value) => Items.GetItem(value)?.Description ?? base.GetDisplayText(value);
    protected override BaseEdit CreateEditorCore() => new ImageComboBoxEdit();
    public object SmallImages { get; set; }
    public int BestFitWidth { get; set; }
    /// <summary>Between BeginUpdate and EndUpdate the item changes are told once more at the end.</summary>
    public void BeginUpdate() => updating++;
    public void EndUpdate() { if (updating > 0 && --updating == 0) OnChanged(); }
    int updating;
}
