// Stand-in for DevExpress (DevExpress.XtraEditors.SearchLookUpEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class SearchLookUpEdit : GridLookUpEditBase {
    public new RepositoryItemSearchLookUpEdit Properties => (RepositoryItemSearchLookUpEdit)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemSearchLookUpEdit();
}
