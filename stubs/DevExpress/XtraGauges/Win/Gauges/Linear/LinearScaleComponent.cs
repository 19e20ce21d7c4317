// Stand-in for DevExpress (DevExpress.XtraGauges.Win.Gauges.Linear.LinearScaleComponent): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGauges.Win.Base;

namespace DevExpress.XtraGauges.Win.Gauges.Linear;

public class LinearScaleComponent : ScaleComponentBase {
    public PointF2D StartPoint { get; set; }
    public PointF2D EndPoint { get; set; }
}
