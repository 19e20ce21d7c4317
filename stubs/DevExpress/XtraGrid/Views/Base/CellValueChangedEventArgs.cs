// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base;

public class CellValueChangedEventArgs : EventArgs {
    public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value, object oldValue) { RowHandle = rowHandle; Column = column; Value = value; OldValue = oldValue; }
    public int RowHandle { get; }
    public GridColumn Column { get; }
    public object Value { get; }
    public object OldValue { get; }
}
