// Stand-in for DevExpress (DevExpress.XtraBars.Docking.DockPanel): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking;

public class DockPanel : Panel {
    public DockVisibility Visibility { get => Visible ? DockVisibility.Visible : DockVisibility.Hidden; set => Visible = value != DockVisibility.Hidden; }
}
