// Stand-in for DevExpress (DevExpress.DashboardCommon.DashboardLoadedEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.DashboardCommon;

public class DashboardLoadedEventArgs : EventArgs {
    public DashboardLoadedEventArgs(Dashboard dashboard) { Dashboard = dashboard; }
    public Dashboard Dashboard { get; }
}
