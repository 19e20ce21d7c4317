// Stand-in for DevExpress (DevExpress.XtraGauges.Core.Model.MajorTickmark and MinorTickmark): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGauges.Core.Model;

/// <summary>The tick marks of a scale and the format of their texts.</summary>
public class Tickmark {
    public string FormatString { get; set; } = "{0}";
    public float ShapeOffset { get; set; }
    public float TextOffset { get; set; }
    public TickmarkShapeType ShapeType { get; set; }
    public LabelOrientation TextOrientation { get; set; }
}
