// Stand-in for DevExpress (DevExpress.XtraBars.BarItemVisibility): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public enum BarItemVisibility {
    Always, Never, OnlyInRuntime
}
