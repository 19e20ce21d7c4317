// Stand-in for DevExpress (DevExpress.XtraBars.ViewInfo.BarSelectionInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.ViewInfo;

public class BarSelectionInfo {
    public BarItemLink CustomizeSelectedLink { get; set; }
}
