// Stand-in for DevExpress (DevExpress.XtraNavBar.NavBarHitInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar;

/// <summary>What lies at a point of a NavBarControl. The stand-in draws no group captions, so a point is never on one.</summary>
public class NavBarHitInfo {
    public NavBarHitInfo(NavBarControl navBar, Point point) {
        NavBar = navBar;
        HitPoint = point;
    }
    public NavBarControl NavBar { get; }
    public Point HitPoint { get; }
    public NavBarGroup Group { get; set; }
    public bool InGroupCaption => Group != null;
    public bool InGroupButton => false;
}
