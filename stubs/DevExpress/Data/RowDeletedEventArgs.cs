// Stand-in for DevExpress (DevExpress.Data.RowDeletedEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Data;

public class RowDeletedEventArgs : EventArgs {
    public RowDeletedEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
    public int RowHandle { get; }
    public object Row { get; }
}
