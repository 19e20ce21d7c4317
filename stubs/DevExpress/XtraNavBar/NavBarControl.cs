// Stand-in for DevExpress (DevExpress.XtraNavBar.NavBarControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar;

public class NavBarControl : Panel {
    public List<NavBarGroup> Groups { get; } = new List<NavBarGroup>();
}
