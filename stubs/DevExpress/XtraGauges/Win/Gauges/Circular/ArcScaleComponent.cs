// Stand-in for DevExpress (DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleComponent): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGauges.Win.Base;

namespace DevExpress.XtraGauges.Win.Gauges.Circular;

public class ArcScaleComponent : ScaleComponentBase {
    public PointF2D Center { get; set; }
    public float StartAngle { get; set; }
    public float EndAngle { get; set; }
    public float RadiusX { get; set; }
    public float RadiusY { get; set; }
}
