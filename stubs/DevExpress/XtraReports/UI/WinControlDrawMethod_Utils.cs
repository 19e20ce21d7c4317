// Stand-in for DevExpress (DevExpress.XtraReports.UI.WinControlDrawMethod_Utils): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraReports.UI;

/// <summary>How a Windows Forms control is drawn into an image.</summary>
public enum WinControlDrawMethod_Utils {
    Default,
    DrawToBitmap,
    UseWMPaint,
    UseWMPrint
}
