// Stand-in for DevExpress (DevExpress.XtraReports.Native.XRControlPaint): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports.Native;

public static class XRControlPaint {
    /// <summary>The control as it is drawn now, as a bitmap of its size.</summary>
    public static Image GetControlImage(Control control, WinControlDrawMethod_Utils drawMethod, WinControlImageType_Utils imageType) {
        var bitmap = new Bitmap(Math.Max(1, control.Width), Math.Max(1, control.Height));
        control.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));
        return bitmap;
    }
}
