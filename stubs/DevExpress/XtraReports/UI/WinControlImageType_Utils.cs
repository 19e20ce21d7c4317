// Stand-in for DevExpress (DevExpress.XtraReports.UI.WinControlImageType_Utils): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraReports.UI;

public enum WinControlImageType_Utils {
    Bitmap,
    Metafile
}
