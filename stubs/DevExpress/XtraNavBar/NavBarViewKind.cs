// Stand-in for DevExpress (DevExpress.XtraNavBar.NavBarViewKind): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar;

public enum NavBarViewKind {
    Default,
    ExplorerBar,
    SideBar,
    NavigationPane
}
