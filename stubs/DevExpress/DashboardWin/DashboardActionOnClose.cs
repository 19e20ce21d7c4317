// Stand-in for DevExpress (DevExpress.DashboardWin.DashboardActionOnClose): plain Windows Forms, no look and feel of its own.

namespace DevExpress.DashboardWin;

public enum DashboardActionOnClose {
    Default,
    ClearDashboard,
    LeaveDashboard
}
