// Stand-in for DevExpress (DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleBackgroundLayerComponent): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGauges.Core.Base;
using DevExpress.XtraGauges.Core.Model;

namespace DevExpress.XtraGauges.Win.Gauges.Circular;

public class ArcScaleBackgroundLayerComponent : Component, ISupportInitialize {
    public string Name { get; set; }
    public ArcScaleComponent ArcScale { get; set; }
    public BackgroundLayerShapeType ShapeType { get; set; }
    public PointF2D ScaleCenterPos { get; set; }
    public SizeF Size { get; set; }
    public int ZOrder { get; set; }
    public void BeginInit() { }
    public void EndInit() { }
}
