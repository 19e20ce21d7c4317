// Stand-in for DevExpress (DevExpress.XtraLayout.LayoutGroupViewInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public class LayoutGroupViewInfo {
    public LayoutGroupViewInfo(LayoutGroup group) { var r = group.ScreenBounds; BorderInfo = new GroupBorderInfo(new Rectangle(r.X, r.Y, r.Width, group.CaptionHeight), new Rectangle(r.Right - 20, r.Y, group.ExpandButtonVisible ? 20 : 0, group.CaptionHeight)); }
    public GroupBorderInfo BorderInfo { get; }
}
