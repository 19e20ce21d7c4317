// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.GridColumnSortInfo): plain Windows Forms, no look and feel of its own.
using DevExpress.Data;

namespace DevExpress.XtraGrid.Columns;

public class GridColumnSortInfo {
    public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
    public GridColumn Column { get; }
    public ColumnSortOrder SortOrder { get; }
}
