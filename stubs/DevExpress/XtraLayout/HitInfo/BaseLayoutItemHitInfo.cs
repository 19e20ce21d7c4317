// Stand-in for DevExpress (DevExpress.XtraLayout.HitInfo.BaseLayoutItemHitInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout.HitInfo;

public class BaseLayoutItemHitInfo {
    public BaseLayoutItemHitInfo(BaseLayoutItem item, LayoutItemHitTest hitType, bool isExpandButton) { Item = item; HitType = hitType; IsExpandButton = isExpandButton; }
    public BaseLayoutItem Item { get; }
    public LayoutItemHitTest HitType { get; }
    public bool IsExpandButton { get; }
}
