// Stand-in for DevExpress (DevExpress.XtraGauges.Core.Drawing.SolidBrushObject): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGauges.Core.Drawing;

/// <summary>A one-colour brush, given as "Color:White" or "Color:#RRGGBB".</summary>
public class SolidBrushObject : BaseBrushObject {
    public SolidBrushObject(string description) {
        var text = description.StartsWith("Color:") ? description.Substring(6) : description;
        Color = text.StartsWith("#") ? ColorTranslator.FromHtml(text) : Color.FromName(text);
    }
    public SolidBrushObject(Color color) { Color = color; }
    public Color Color { get; set; }
}
