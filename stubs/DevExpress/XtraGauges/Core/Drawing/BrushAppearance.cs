// Stand-in for DevExpress (DevExpress.XtraGauges.Core.Drawing.BaseShapeAppearance and the text and scale appearances): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGauges.Core.Drawing;

/// <summary>The colours, font and spacing of a part of a gauge.</summary>
public class BrushAppearance {
    public BaseBrushObject BorderBrush { get; set; }
    public BaseBrushObject ContentBrush { get; set; }
    public BaseBrushObject TextBrush { get; set; }
    public BaseBrushObject Brush { get; set; }
    public float Width { get; set; }
    public Font Font { get; set; }
    public DevExpress.XtraGauges.Core.Base.TextSpacing Spacing { get; set; }
}
