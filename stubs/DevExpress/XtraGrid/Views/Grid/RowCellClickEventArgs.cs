// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid;

public class RowCellClickEventArgs : RowClickEventArgs {
    public RowCellClickEventArgs(DXMouseEventArgs e, int rowHandle, GridColumn column, object cellValue) : base(e, rowHandle) { Column = column; CellValue = cellValue; }
    public GridColumn Column { get; }
    public object CellValue { get; }
}
