// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotArea): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPivotGrid;

public enum PivotArea {
    RowArea, ColumnArea, FilterArea, DataArea
}
