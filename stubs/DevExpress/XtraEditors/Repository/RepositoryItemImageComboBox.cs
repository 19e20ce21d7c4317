// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemImageComboBox : RepositoryItemComboBox {
    public RepositoryItemImageComboBox() { TextEditStyle = TextEditStyles.DisableTextEditor; Items.Changed += (s, e) => OnChanged(); }
    public new ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
    /// <summary>The description of the item that holds the value.</summary>
    public override string GetDisplayText(object value) => Items.GetItem(value)?.Description ?? base.GetDisplayText(value);
    protected override BaseEdit CreateEditorCore() => new ImageComboBoxEdit();
}
