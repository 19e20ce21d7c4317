// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.InvalidRowExceptionEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public class InvalidRowExceptionEventArgs : EventArgs {
    public InvalidRowExceptionEventArgs(int rowHandle, Exception exception, string errorText) { RowHandle = rowHandle; Exception = exception; ErrorText = errorText; }
    public int RowHandle { get; }
    public Exception Exception { get; }
    public string ErrorText { get; set; }
}
