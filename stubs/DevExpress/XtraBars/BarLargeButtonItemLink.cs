// Stand-in for DevExpress (DevExpress.XtraBars.BarLargeButtonItemLink): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class BarLargeButtonItemLink : BarButtonItemLink {
    public BarLargeButtonItemLink(BarLargeButtonItem item) : base(item) { }
    public new BarLargeButtonItem Item => (BarLargeButtonItem)base.Item;
}
