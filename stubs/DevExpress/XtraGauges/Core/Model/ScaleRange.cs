// Stand-in for DevExpress (DevExpress.XtraGauges.Core.Model.ScaleRange): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGauges.Core.Drawing;

namespace DevExpress.XtraGauges.Core.Model;

public class ScaleRange : IRange {
    public string Name { get; set; }
    public float StartValue { get; set; }
    public float EndValue { get; set; }
    public float StartThickness { get; set; }
    public float EndThickness { get; set; }
    public float ShapeOffset { get; set; }
    public BrushAppearance AppearanceRange { get; } = new BrushAppearance();
}
