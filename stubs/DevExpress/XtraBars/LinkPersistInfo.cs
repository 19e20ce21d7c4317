// Stand-in for DevExpress (DevExpress.XtraBars.LinkPersistInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class LinkPersistInfo {
    public LinkPersistInfo(BarItem item) { Item = item; }
    public BarItem Item { get; }
}
