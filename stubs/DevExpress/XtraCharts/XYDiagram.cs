// Stand-in for DevExpress (DevExpress.XtraCharts.XYDiagram): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class XYDiagram : Diagram {
    public AxisX AxisX { get; } = new AxisX();
    public AxisY AxisY { get; } = new AxisY();
    public bool Rotated { get; set; }
}
