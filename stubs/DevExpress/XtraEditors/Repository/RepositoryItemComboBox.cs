// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemComboBox): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemComboBox : RepositoryItemPopupBase {
    public RepositoryItemComboBox() { Items.Changed += (s, e) => OnChanged(); }
    public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
    public bool Sorted { get; set; }
    public int DropDownRows { get; set; } = 7;
    /// <summary>Told when an item of the list is drawn; the plain list draws none of its own, so it stays silent.</summary>
    public event EventHandler<ListBoxDrawItemEventArgs> DrawItem;
    protected override BaseEdit CreateEditorCore() => new ComboBoxEdit();
}
