// Stand-in for DevExpress (DevExpress.XtraEditors.PopupContainerEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class PopupContainerEdit : PopupBaseEdit {
    public new RepositoryItemPopupContainerEdit Properties => (RepositoryItemPopupContainerEdit)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupContainerEdit();
    public PopupContainerEdit() { Closed += (s, e) => EditValue = Properties.RaiseQueryResultValue(this, EditValue); }
    protected override Control GetPopupContent() { if (Properties.PopupControl != null) Properties.PopupControl.OwnerEdit = this; return Properties.PopupControl; }
}
