// Stand-in for DevExpress (DevExpress.XtraNavBar.NavBarImage): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar;

public enum NavBarImage {
    Default,
    Small,
    Large
}
