// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemComboBox): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemComboBox : RepositoryItemPopupBase {
    public RepositoryItemComboBox() { Items.Changed += (s, e) => OnChanged(); }
    public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
    public bool Sorted { get; set; }
    public int DropDownRows { get; set; } = 7;
    protected override BaseEdit CreateEditorCore() => new ComboBoxEdit();
}
