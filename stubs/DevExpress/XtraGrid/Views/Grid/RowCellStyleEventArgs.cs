// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.RowCellStyleEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid;

public class RowCellStyleEventArgs : EventArgs {
    public RowCellStyleEventArgs(int rowHandle, GridColumn column, object cellValue) { RowHandle = rowHandle; Column = column; CellValue = cellValue; }
    public int RowHandle { get; }
    public GridColumn Column { get; }
    public object CellValue { get; }
    public AppearanceObject Appearance { get; } = new AppearanceObject();
}
