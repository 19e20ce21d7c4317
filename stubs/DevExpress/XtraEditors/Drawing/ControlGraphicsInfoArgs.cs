// Stand-in for DevExpress (DevExpress.XtraEditors.Drawing.ControlGraphicsInfoArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils.Paint;

namespace DevExpress.XtraEditors.Drawing;

public class ControlGraphicsInfoArgs {
    public ControlGraphicsInfoArgs(Graphics graphics) { Graphics = graphics; }
    public Graphics Graphics { get; }
    public XPaint Paint => XPaint.GetCurrentPaint();
}
