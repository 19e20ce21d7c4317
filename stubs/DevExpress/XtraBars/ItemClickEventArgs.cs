// Stand-in for DevExpress (DevExpress.XtraBars.ItemClickEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class ItemClickEventArgs : EventArgs {
    public ItemClickEventArgs(BarItem item, BarItemLink link) { Item = item; Link = link; }
    public BarItem Item { get; }
    public BarItemLink Link { get; }
}
