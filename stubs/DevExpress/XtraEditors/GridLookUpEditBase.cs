// Stand-in for DevExpress (DevExpress.XtraEditors.GridLookUpEditBase): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class GridLookUpEditBase : LookUpEditBase {
    PopupSearchLookUpEditForm popupForm;
    public new RepositoryItemGridLookUpEditBase Properties => (RepositoryItemGridLookUpEditBase)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemGridLookUpEditBase();
    /// <summary>The form behind the drop-down, with the view and the find box of the editor.</summary>
    public PopupBaseForm GetPopupEditForm() => popupForm ??= new PopupSearchLookUpEditForm(this);
    protected override Control GetPopupWindow() => GetPopupEditForm();
}
