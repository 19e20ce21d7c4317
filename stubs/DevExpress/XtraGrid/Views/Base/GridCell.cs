// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.GridCell): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base;

public class GridCell {
    public GridCell(int rowHandle, GridColumn column) { RowHandle = rowHandle; Column = column; }
    public int RowHandle { get; }
    public GridColumn Column { get; }
}
