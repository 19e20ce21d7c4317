// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridOptionsSelection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public class GridOptionsSelection {
    public bool MultiSelect { get; set; }
    public GridMultiSelectMode MultiSelectMode { get; set; }
    public bool EnableAppearanceFocusedRow { get; set; } = true;
}
