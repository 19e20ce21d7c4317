// Stand-in for DevExpress (DevExpress.Utils.Drawing.ObjectPainter): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Drawing;

public class ObjectPainter {
    public void DrawObject(object info) { }
}
