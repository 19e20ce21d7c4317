// Stand-in for DevExpress (DevExpress.XtraLayout.HitInfo.LayoutItemHitTest): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout.HitInfo;

public enum LayoutItemHitTest {
    None, Item
}
