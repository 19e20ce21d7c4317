// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemColorEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemColorEdit : RepositoryItemPopupBase {
    public bool StoreColorAsInteger { get; set; }
    public HorzAlignment ColorAlignment { get; set; }
    protected override BaseEdit CreateEditorCore() => new ColorEdit();
}
