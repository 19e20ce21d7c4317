// Stand-in for DevExpress (DevExpress.XtraEditors.PopupContainerControl): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class PopupContainerControl : PanelControl {
    public RepositoryItemPopupContainerEdit PopupContainerProperties { get; set; }
    /// <summary>The editor whose popup shows this control.</summary>
    public PopupContainerEdit OwnerEdit { get; internal set; }
}
