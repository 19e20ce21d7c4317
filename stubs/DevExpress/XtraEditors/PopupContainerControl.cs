// Stand-in for DevExpress (DevExpress.XtraEditors.PopupContainerControl): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class PopupContainerControl : PanelControl {
    public RepositoryItemPopupContainerEdit PopupContainerProperties { get; set; }
}
