// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.InitNewRowEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public class InitNewRowEventArgs : EventArgs {
    public InitNewRowEventArgs(int rowHandle) { RowHandle = rowHandle; }
    public int RowHandle { get; }
}
