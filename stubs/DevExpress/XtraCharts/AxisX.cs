// Stand-in for DevExpress (DevExpress.XtraCharts.AxisX): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class AxisX : Axis {
}
