// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid;

public class CustomRowCellEditEventArgs : EventArgs {
    public CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem repositoryItem) { RowHandle = rowHandle; Column = column; RepositoryItem = repositoryItem; }
    public int RowHandle { get; }
    public GridColumn Column { get; }
    public RepositoryItem RepositoryItem { get; set; }
    public object CellValue { get; set; }
}
