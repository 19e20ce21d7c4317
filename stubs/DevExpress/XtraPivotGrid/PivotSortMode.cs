// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotSortMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPivotGrid;

public enum PivotSortMode {
    Default, Value, DisplayText, Custom, None
}
