// Stand-in for DevExpress (DevExpress.XtraBars.BarItemContentAlignment): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public enum BarItemContentAlignment {
    Default,
    Near
}
