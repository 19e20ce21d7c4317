// Stand-in for DevExpress (DevExpress.XtraLayout.GroupBorderInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public class GroupBorderInfo {
    public GroupBorderInfo(Rectangle captionBounds, Rectangle buttonBounds) { CaptionBounds = captionBounds; ButtonBounds = buttonBounds; }
    public Rectangle CaptionBounds { get; }
    public Rectangle ButtonBounds { get; }
}
