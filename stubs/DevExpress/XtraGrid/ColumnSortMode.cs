// Stand-in for DevExpress (DevExpress.XtraGrid.ColumnSortMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid;

public enum ColumnSortMode {
    Default,
    Value,
    DisplayText,
    Custom
}
