// Stand-in for DevExpress (DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleSpindleCapComponent): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGauges.Core.Model;

namespace DevExpress.XtraGauges.Win.Gauges.Circular;

public class ArcScaleSpindleCapComponent : Component, ISupportInitialize {
    public string Name { get; set; }
    public ArcScaleComponent ArcScale { get; set; }
    public SpindleCapShapeType ShapeType { get; set; }
    public SizeF Size { get; set; }
    public int ZOrder { get; set; }
    public void BeginInit() { }
    public void EndInit() { }
}
