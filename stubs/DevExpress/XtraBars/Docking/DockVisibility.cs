// Stand-in for DevExpress (DevExpress.XtraBars.Docking.DockVisibility): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking;

public enum DockVisibility {
    Visible, Hidden, AutoHide
}
