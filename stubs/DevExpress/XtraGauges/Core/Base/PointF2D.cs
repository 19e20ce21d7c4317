// Stand-in for DevExpress (DevExpress.XtraGauges.Core.Base.PointF2D): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGauges.Core.Base;

public struct PointF2D {
    public PointF2D(float x, float y) { X = x; Y = y; }
    public float X { get; set; }
    public float Y { get; set; }
}
