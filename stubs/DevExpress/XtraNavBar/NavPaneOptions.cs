// Stand-in for DevExpress (DevExpress.XtraNavBar.NavPaneOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar;

public class NavPaneOptions {
    public int ExpandedWidth { get; set; }
    public bool ShowGroupImageInHeader { get; set; }
    public bool ShowOverflowButton { get; set; } = true;
    public bool ShowOverflowPanel { get; set; } = true;
    public bool ShowSplitter { get; set; } = true;
}
