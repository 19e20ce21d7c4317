// Stand-in for DevExpress (DevExpress.XtraGauges.Win.Gauges.Linear.LinearScaleLevelComponent): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGauges.Core.Model;

namespace DevExpress.XtraGauges.Win.Gauges.Linear;

public class LinearScaleLevelComponent : Component, ISupportInitialize {
    public string Name { get; set; }
    public LinearScaleComponent LinearScale { get; set; }
    public LevelShapeSetType ShapeType { get; set; }
    public int ZOrder { get; set; }
    public void BeginInit() { }
    public void EndInit() { }
}
