// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotSortOrder): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraPivotGrid;

public enum PivotSortOrder { Ascending, Descending }
