// Stand-in for DevExpress (DevExpress.XtraNavBar.NavBarCalcGroupClientHeightEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar;

public class NavBarCalcGroupClientHeightEventArgs : EventArgs {
    public NavBarCalcGroupClientHeightEventArgs(NavBarGroup group, int height) { Group = group; Height = height; }
    public NavBarGroup Group { get; }
    public int Height { get; set; }
}
