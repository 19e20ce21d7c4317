// Stand-in for DevExpress (DevExpress.Data.RowDeletingEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Data;

public class RowDeletingEventArgs : CancelEventArgs {
    public RowDeletingEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
    public int RowHandle { get; }
    public object Row { get; }
}
