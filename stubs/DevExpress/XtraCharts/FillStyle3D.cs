// Stand-in for DevExpress (DevExpress.XtraCharts.FillStyle3D): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class FillStyle3D : ChartElement {
    public FillMode3D FillMode { get; set; }
}
