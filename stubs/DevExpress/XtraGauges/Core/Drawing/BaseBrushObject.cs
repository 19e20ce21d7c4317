// Stand-in for DevExpress (DevExpress.XtraGauges.Core.Drawing.BaseBrushObject): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGauges.Core.Drawing;

public abstract class BaseBrushObject {
}
