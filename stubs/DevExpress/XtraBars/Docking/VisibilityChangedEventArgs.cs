// Stand-in for DevExpress (DevExpress.XtraBars.Docking.VisibilityChangedEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Docking;

public class VisibilityChangedEventArgs : EventArgs {
    public VisibilityChangedEventArgs(DockPanel panel, DockVisibility visibility, DockVisibility oldVisibility) { Panel = panel; Visibility = visibility; OldVisibility = oldVisibility; }
    public DockPanel Panel { get; }
    public DockVisibility Visibility { get; }
    public DockVisibility OldVisibility { get; }
}
