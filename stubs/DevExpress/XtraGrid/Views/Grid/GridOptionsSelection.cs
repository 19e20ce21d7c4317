// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridOptionsSelection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public class GridOptionsSelection : DevExpress.XtraGrid.Views.Base.ColumnViewOptionsSelection {
    public GridMultiSelectMode MultiSelectMode { get; set; }
    public bool EnableAppearanceFocusedRow { get; set; } = true;
    public bool EnableAppearanceFocusedCell { get; set; } = true;
    public bool EnableAppearanceHideSelection { get; set; } = true;
    public int CheckBoxSelectorColumnWidth { get; set; }
    /// <summary>The field that holds whether a row is checked in the check box column.</summary>
    public string CheckBoxSelectorField { get; set; } = "";
    public DevExpress.Utils.DefaultBoolean ShowCheckBoxSelectorInColumnHeader { get; set; }
    public DevExpress.Utils.DefaultBoolean ShowCheckBoxSelectorInPrintExport { get; set; }
    public bool ResetSelectionClickOutsideCheckboxSelector { get; set; }
    public bool UseIndicatorForSelection { get; set; } = true;
}
