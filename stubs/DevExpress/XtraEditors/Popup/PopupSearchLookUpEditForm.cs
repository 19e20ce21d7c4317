// Stand-in for DevExpress (DevExpress.XtraEditors.Popup.PopupSearchLookUpEditForm): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Editors;

namespace DevExpress.XtraEditors.Popup;

public class PopupSearchLookUpEditForm : PopupBaseForm {
    public PopupSearchLookUpEditForm(GridLookUpEditBase ownerEdit) : base(ownerEdit) { Controls.Add(new SearchEditLookUpPopup()); }
    public new GridLookUpEditBase OwnerEdit => (GridLookUpEditBase)base.OwnerEdit;
    public RepositoryItemGridLookUpEditBase Properties => OwnerEdit.Properties;
}
