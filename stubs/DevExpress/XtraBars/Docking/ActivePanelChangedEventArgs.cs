// Stand-in for DevExpress (DevExpress.XtraBars.Docking.ActivePanelChangedEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking;

public class ActivePanelChangedEventArgs : DockPanelEventArgs {
    public ActivePanelChangedEventArgs(DockPanel panel, DockPanel oldPanel) : base(panel) { OldPanel = oldPanel; }
    public DockPanel OldPanel { get; }
}
