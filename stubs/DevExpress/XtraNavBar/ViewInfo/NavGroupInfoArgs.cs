// Stand-in for DevExpress (DevExpress.XtraNavBar.ViewInfo.NavGroupInfoArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar.ViewInfo;

public class NavGroupInfoArgs {
    public Rectangle Bounds { get; set; }
    public Rectangle FooterBounds { get; set; }
}
