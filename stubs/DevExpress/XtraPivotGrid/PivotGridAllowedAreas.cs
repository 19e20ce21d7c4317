// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotGridAllowedAreas): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPivotGrid;

[Flags]
public enum PivotGridAllowedAreas {
    None = 0, RowArea = 1, ColumnArea = 2, FilterArea = 4, DataArea = 8, All = 15
}
