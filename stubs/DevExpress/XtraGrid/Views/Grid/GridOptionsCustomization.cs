// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridOptionsCustomization): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public class GridOptionsCustomization {
    public bool AllowColumnMoving { get; set; } = true;
    public bool AllowQuickHideColumns { get; set; } = true;
    public bool AllowGroup { get; set; } = true;
    public bool AllowColumnResizing { get; set; } = true;
    public bool AllowSort { get; set; } = true;
    public bool AllowFilter { get; set; } = true;
}
