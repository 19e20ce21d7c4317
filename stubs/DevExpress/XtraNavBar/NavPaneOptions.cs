// Stand-in for DevExpress (DevExpress.XtraNavBar.NavPaneOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar;

public class NavPaneOptions {
    public int ExpandedWidth { get; set; }
}
