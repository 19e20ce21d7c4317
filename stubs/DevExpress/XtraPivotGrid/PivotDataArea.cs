// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotDataArea): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraPivotGrid;

public enum PivotDataArea { None, ColumnArea, RowArea }
