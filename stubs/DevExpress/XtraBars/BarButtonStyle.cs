// Stand-in for DevExpress (DevExpress.XtraBars.BarButtonStyle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public enum BarButtonStyle {
    Default,
    Check,
    DropDown
}
