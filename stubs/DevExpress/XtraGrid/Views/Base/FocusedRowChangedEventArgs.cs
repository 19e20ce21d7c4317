// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public class FocusedRowChangedEventArgs : EventArgs {
    public FocusedRowChangedEventArgs(int focusedRowHandle) { FocusedRowHandle = focusedRowHandle; }
    public int FocusedRowHandle { get; }
}
