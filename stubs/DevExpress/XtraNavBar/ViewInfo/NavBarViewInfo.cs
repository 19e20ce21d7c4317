// Stand-in for DevExpress (DevExpress.XtraNavBar.ViewInfo.NavBarViewInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar.ViewInfo;

public class NavBarViewInfo {
    public int TopY { get; set; }
    public List<object> Groups { get; } = new List<object>();
    public Rectangle Client { get; set; }
}
