// Stand-in for DevExpress (DevExpress.XtraLayout.ItemCustomDrawEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public class ItemCustomDrawEventArgs : EventArgs {
    public BaseLayoutItem Item { get; set; }
}
