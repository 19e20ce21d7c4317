// Stand-in for DevExpress (DevExpress.XtraGrid.ColumnFilterMode): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraGrid;

public enum ColumnFilterMode { Value, DisplayText }
