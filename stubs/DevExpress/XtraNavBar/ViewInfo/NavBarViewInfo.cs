// Stand-in for DevExpress (DevExpress.XtraNavBar.ViewInfo.NavBarViewInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar.ViewInfo;

public class NavBarViewInfo {
    public int TopY { get; set; }
}
