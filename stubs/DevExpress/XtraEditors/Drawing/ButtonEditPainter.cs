// Stand-in for DevExpress (DevExpress.XtraEditors.Drawing.ButtonEditPainter): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraEditors.Drawing;

public class ButtonEditPainter {
    protected virtual void DrawGlyphCore(ControlGraphicsInfoArgs info, ButtonEditViewInfo viewInfo) { }
}
