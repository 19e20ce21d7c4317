// Stand-in for DevExpress (DevExpress.XtraBars.BarButtonItemLink): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class BarButtonItemLink : BarItemLink {
    public BarButtonItemLink(BarButtonItem item) : base(item) { }
    public new BarButtonItem Item => (BarButtonItem)base.Item;
}
