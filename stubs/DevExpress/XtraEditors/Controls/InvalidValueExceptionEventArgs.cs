// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.InvalidValueExceptionEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class InvalidValueExceptionEventArgs : EventArgs {
    public InvalidValueExceptionEventArgs(Exception exception, string errorText, object value) { Exception = exception; ErrorText = errorText; Value = value; }
    public Exception Exception { get; }
    public string ErrorText { get; set; }
    public object Value { get; }
}
