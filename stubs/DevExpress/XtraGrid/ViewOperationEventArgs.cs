// Stand-in for DevExpress (DevExpress.XtraGrid.ViewOperationEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid;

public class ViewOperationEventArgs : EventArgs {
    public ViewOperationEventArgs(BaseView view) { View = view; }
    public BaseView View { get; }
}
