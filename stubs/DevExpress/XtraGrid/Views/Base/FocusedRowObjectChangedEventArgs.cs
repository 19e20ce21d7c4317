// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.FocusedRowObjectChangedEventArgs): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraGrid.Views.Base;

public class FocusedRowObjectChangedEventArgs : EventArgs {
    public FocusedRowObjectChangedEventArgs(int focusedRowHandle, object row) { FocusedRowHandle = focusedRowHandle; Row = row; }
    public int FocusedRowHandle { get; }
    public object Row { get; }
}
