// Stand-in for DevExpress (DevExpress.XtraEditors.GridLookUpEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class GridLookUpEdit : GridLookUpEditBase {
    public new RepositoryItemGridLookUpEdit Properties => (RepositoryItemGridLookUpEdit)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemGridLookUpEdit();
}
