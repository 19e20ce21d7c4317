// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemGridLookUpEdit): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemGridLookUpEdit : RepositoryItemGridLookUpEditBase {
    protected override BaseEdit CreateEditorCore() => new GridLookUpEdit();
    public bool ShowFooter { get; set; } = true;
    public bool ImmediatePopup { get; set; }
    public bool AutoComplete { get; set; } = true;
    public PopupFilterMode PopupFilterMode { get; set; }
    public DevExpress.XtraEditors.Controls.ResizeMode PopupResizeMode { get; set; }
}
