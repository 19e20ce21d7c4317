// Stand-in for DevExpress (DevExpress.XtraNavBar.NavBarLinkEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar;

public class NavBarLinkEventArgs : EventArgs {
    public NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
    public NavBarItemLink Link { get; }
}
