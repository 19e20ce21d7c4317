// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public class InitNewRowEventArgs : EventArgs {
    public InitNewRowEventArgs(int rowHandle) { RowHandle = rowHandle; }
    public int RowHandle { get; }
}
