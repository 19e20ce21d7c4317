// Stand-in for DevExpress (DevExpress.XtraGauges.Win.Gauges.Circular.ArcScaleNeedleComponent): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGauges.Core.Model;

namespace DevExpress.XtraGauges.Win.Gauges.Circular;

public class ArcScaleNeedleComponent : Component, ISupportInitialize {
    public string Name { get; set; }
    public ArcScaleComponent ArcScale { get; set; }
    public NeedleShapeType ShapeType { get; set; }
    public float StartOffset { get; set; }
    public float EndOffset { get; set; }
    public int ZOrder { get; set; }
    public void BeginInit() { }
    public void EndInit() { }
}
