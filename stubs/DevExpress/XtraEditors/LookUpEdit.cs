// Stand-in for DevExpress (DevExpress.XtraEditors.LookUpEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class LookUpEdit : LookUpEditBase {
    public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemLookUpEdit();
}
