// Stand-in for DevExpress (DevExpress.XtraNavBar.NavBarItemLink): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar;

public class NavBarItemLink {
    public NavBarItemLink(NavBarItem item) { Item = item; }
    public NavBarItem Item { get; }
    public NavBarGroup Group { get; internal set; }
    public string Caption => Item?.Caption;
    public override string ToString() => Caption ?? string.Empty;
}
