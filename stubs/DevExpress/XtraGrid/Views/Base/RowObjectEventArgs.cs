// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.RowObjectEventArgs): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraGrid.Views.Base;

public class RowObjectEventArgs : EventArgs {
    public RowObjectEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
    public int RowHandle { get; }
    public object Row { get; }
}
