// Stand-in for DevExpress (DevExpress.XtraGauges.Win.Gauges.Linear.LinearScaleBackgroundLayerComponent): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGauges.Core.Model;

namespace DevExpress.XtraGauges.Win.Gauges.Linear;

public class LinearScaleBackgroundLayerComponent : Component, ISupportInitialize {
    public string Name { get; set; }
    public LinearScaleComponent LinearScale { get; set; }
    public BackgroundLayerShapeType ShapeType { get; set; }
    public PointF2D ScaleStartPos { get; set; }
    public int ZOrder { get; set; }
    public void BeginInit() { }
    public void EndInit() { }
}
