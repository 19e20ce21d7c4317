// Stand-in for DevExpress (DevExpress.XtraNavBar.SkinExplorerBarViewScrollStyle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar;

public enum SkinExplorerBarViewScrollStyle {
    Default,
    ScrollBar,
    ScrollButtons
}
