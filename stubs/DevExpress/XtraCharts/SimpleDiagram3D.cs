// Stand-in for DevExpress (DevExpress.XtraCharts.SimpleDiagram3D): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public class SimpleDiagram3D : Diagram {
    public int PerspectiveAngle { get; set; }
    public string RotationMatrixSerializable { get; set; }
    public bool RuntimeRotation { get; set; }
}
