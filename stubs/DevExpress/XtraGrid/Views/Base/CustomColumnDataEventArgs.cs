// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.CustomColumnDataEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base;

public class CustomColumnDataEventArgs : EventArgs {
    public CustomColumnDataEventArgs(GridColumn column, int listSourceRowIndex, object value) { Column = column; ListSourceRowIndex = listSourceRowIndex; Value = value; }
    public GridColumn Column { get; }
    public int ListSourceRowIndex { get; }
    public object Value { get; set; }
}
