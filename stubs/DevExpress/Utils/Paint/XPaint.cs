// Stand-in for DevExpress (DevExpress.Utils.Paint.XPaint): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Paint;

public class XPaint {
    static XPaint current = new XPaint();
    public static XPaint GetCurrentPaint() => current;
    public static void ForceGDIPlusPaint() => current = new XPaint();
    public static void RestorePaint(XPaint paint) => current = paint;
    public void DrawImage(Graphics g, Image image, Rectangle dest, Rectangle src, bool enabled) { if (enabled) g.DrawImage(image, dest, src, GraphicsUnit.Pixel); else ControlPaint.DrawImageDisabled(g, image, dest.X, dest.Y, Color.Transparent); }
}
