// Stand-in for DevExpress (DevExpress.XtraCharts.FillMode3D): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public enum FillMode3D {
    Empty,
    Solid,
    Gradient
}
