// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.PGridOptionsFind): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraVerticalGrid;

public class PGridOptionsFind {
    public FindPanelVisibility Visibility { get; set; }
    public bool ShowCloseButton { get; set; } = true;
}
