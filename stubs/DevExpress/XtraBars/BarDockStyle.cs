// Stand-in for DevExpress (DevExpress.XtraBars.BarDockStyle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public enum BarDockStyle {
    None, Left, Top, Standalone
}
