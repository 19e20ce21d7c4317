// Stand-in for DevExpress (DevExpress.XtraBars.Docking.DockPanelEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking;

public class DockPanelEventArgs : EventArgs {
    public DockPanelEventArgs(DockPanel panel) { Panel = panel; }
    public DockPanel Panel { get; }
}
