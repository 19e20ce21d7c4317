// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridOptionsSelection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public class GridOptionsSelection : DevExpress.XtraGrid.Views.Base.ColumnViewOptionsSelection {
    public GridMultiSelectMode MultiSelectMode { get; set; }
    public bool EnableAppearanceFocusedRow { get; set; } = true;
    public bool EnableAppearanceFocusedCell { get; set; } = true;
    public bool EnableAppearanceHideSelection { get; set; } = true;
    public int CheckBoxSelectorColumnWidth { get; set; }
    public bool UseIndicatorForSelection { get; set; } = true;
}
