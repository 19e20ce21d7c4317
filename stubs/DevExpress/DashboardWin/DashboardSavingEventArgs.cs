// Stand-in for DevExpress (DevExpress.DashboardWin.DashboardSavingEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.DashboardCommon;

namespace DevExpress.DashboardWin;

public class DashboardSavingEventArgs : EventArgs {
    public DashboardSavingEventArgs(Dashboard dashboard) { Dashboard = dashboard; }
    public Dashboard Dashboard { get; }
    public bool Handled { get; set; }
    public bool Saved { get; set; }
}
