// Stand-in for DevExpress (DevExpress.XtraCharts.AxisY): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class AxisY : Axis {
}
