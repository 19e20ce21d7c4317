// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.CustomColumnSortEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base;

public class CustomColumnSortEventArgs : EventArgs {
    public CustomColumnSortEventArgs(GridColumn column, object value1, object value2, int listSourceRowIndex1, int listSourceRowIndex2) { Column = column; Value1 = value1; Value2 = value2; ListSourceRowIndex1 = listSourceRowIndex1; ListSourceRowIndex2 = listSourceRowIndex2; }
    public GridColumn Column { get; }
    public object Value1 { get; }
    public object Value2 { get; }
    public int ListSourceRowIndex1 { get; }
    public int ListSourceRowIndex2 { get; }
    /// <summary>The data objects of the two rows compared.</summary>
    public object RowObject1 { get; set; }
    public object RowObject2 { get; set; }
    public int Result { get; set; }
    public bool Handled { get; set; }
}
