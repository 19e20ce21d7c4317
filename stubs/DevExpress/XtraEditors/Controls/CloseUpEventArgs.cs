// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.CloseUpEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class CloseUpEventArgs : EventArgs {
    public CloseUpEventArgs(object value, PopupCloseMode closeMode) { Value = value; CloseMode = closeMode; }
    public object Value { get; set; }
    public PopupCloseMode CloseMode { get; }
}
