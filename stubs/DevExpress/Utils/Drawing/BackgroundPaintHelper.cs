// Stand-in for DevExpress (DevExpress.Utils.Drawing.BackgroundPaintHelper): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Drawing;

public class BackgroundPaintHelper {
    public static Color DefaultDisabledColor { get; set; }
}
