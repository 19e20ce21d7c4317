// Stand-in for DevExpress (DevExpress.XtraGauges.Core.Model.ScaleLabel): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGauges.Core.Drawing;

namespace DevExpress.XtraGauges.Core.Model;

public class ScaleLabel : ILabel {
    public string Name { get; set; }
    public string Text { get; set; }
    public BrushAppearance AppearanceText { get; } = new BrushAppearance();
}
