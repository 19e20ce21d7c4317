// Stand-in for DevExpress (DevExpress.XtraBars.Docking.DockingStyle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking;

public enum DockingStyle {
    Float, Top, Bottom, Left, Right, Fill
}
