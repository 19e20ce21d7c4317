// Stand-in for DevExpress (DevExpress.DashboardWin.DashboardPrintPreviewOptions): plain Windows Forms, no look and feel of its own.
using DevExpress.DashboardCommon;

namespace DevExpress.DashboardWin;

public class DashboardPrintPreviewOptions {
    public DashboardStateExportPosition DashboardStatePosition { get; set; }
}
