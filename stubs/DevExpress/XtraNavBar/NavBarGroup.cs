// Stand-in for DevExpress (DevExpress.XtraNavBar.NavBarGroup): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar;

public class NavBarGroup {
    public NavBarControl NavBar { get; set; }
    public string Caption { get; set; }
    public NavBarGroupControlContainer ControlContainer { get; set; }
}
