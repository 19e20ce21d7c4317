// Stand-in for DevExpress (DevExpress.XtraLayout.Utils.LayoutVisibilityConvertor): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout.Utils;

public static class LayoutVisibilityConvertor {
    public static bool ToBoolean(LayoutVisibility visibility) => visibility == LayoutVisibility.Always || visibility == LayoutVisibility.OnlyInRuntime;
    public static LayoutVisibility FromBoolean(bool visible) => visible ? LayoutVisibility.Always : LayoutVisibility.Never;
}
