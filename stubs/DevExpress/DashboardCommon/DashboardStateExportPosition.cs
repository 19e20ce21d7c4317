// Stand-in for DevExpress (DevExpress.DashboardCommon.DashboardStateExportPosition): plain Windows Forms, no look and feel of its own.

namespace DevExpress.DashboardCommon;

public enum DashboardStateExportPosition {
    Below,
    SeparatePage
}
