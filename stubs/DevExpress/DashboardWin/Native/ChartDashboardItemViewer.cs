// Stand-in for DevExpress (DevExpress.DashboardWin.Native.ChartDashboardItemViewer): plain Windows Forms, no look and feel of its own.

namespace DevExpress.DashboardWin.Native;

/// <summary>The viewer of a chart item of a dashboard; the stand-in viewer shows no items.</summary>
public class ChartDashboardItemViewer : Control {
}
