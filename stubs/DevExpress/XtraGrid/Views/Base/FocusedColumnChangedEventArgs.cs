// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.FocusedColumnChangedEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base;

public class FocusedColumnChangedEventArgs : EventArgs {
    public FocusedColumnChangedEventArgs(GridColumn focusedColumn) { FocusedColumn = focusedColumn; }
    public GridColumn FocusedColumn { get; }
}
