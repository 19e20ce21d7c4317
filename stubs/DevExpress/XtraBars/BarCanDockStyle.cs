// Stand-in for DevExpress (DevExpress.XtraBars.BarCanDockStyle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public enum BarCanDockStyle {
    Standalone
}
