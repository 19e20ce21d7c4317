// Stand-in for DevExpress (DevExpress.XtraCharts.FillMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public enum FillMode {
    Empty,
    Solid,
    Gradient,
    Hatch
}
