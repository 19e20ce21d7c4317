// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.ClosedEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class ClosedEventArgs : EventArgs {
    public ClosedEventArgs(PopupCloseMode closeMode) { CloseMode = closeMode; }
    public PopupCloseMode CloseMode { get; }
}
