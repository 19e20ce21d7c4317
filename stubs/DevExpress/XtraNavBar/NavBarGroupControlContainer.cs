// Stand-in for DevExpress (DevExpress.XtraNavBar.NavBarGroupControlContainer): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar;

public class NavBarGroupControlContainer : Panel {
    public NavBarGroup OwnerGroup { get; set; }
}
