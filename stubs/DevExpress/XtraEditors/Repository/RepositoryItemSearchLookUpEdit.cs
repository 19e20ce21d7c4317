// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemSearchLookUpEdit): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemSearchLookUpEdit : RepositoryItemGridLookUpEditBase {
    protected override BaseEdit CreateEditorCore() => new SearchLookUpEdit();
}
