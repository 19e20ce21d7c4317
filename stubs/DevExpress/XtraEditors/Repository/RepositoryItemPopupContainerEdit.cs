// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemPopupContainerEdit : RepositoryItemPopupBase {
    public PopupContainerControl PopupControl { get; set; }
    protected override BaseEdit CreateEditorCore() => new PopupContainerEdit();
}
