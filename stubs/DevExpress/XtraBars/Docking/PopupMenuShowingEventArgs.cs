// Stand-in for DevExpress (DevExpress.XtraBars.Docking.PopupMenuShowingEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking;

/// <summary>Raised before the context menu of a dock panel opens (a right click on the panel).</summary>
public class PopupMenuShowingEventArgs : CancelEventArgs {
    public PopupMenuShowingEventArgs(DockPanel panel, Point point) { Panel = panel; Point = point; }
    public DockPanel Panel { get; }
    public Point Point { get; }
    public DevExpress.Utils.Menu.DXPopupMenu Menu { get; } = new DevExpress.Utils.Menu.DXPopupMenu();
}
