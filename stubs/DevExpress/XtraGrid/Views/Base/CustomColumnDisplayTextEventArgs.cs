// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base;

public class CustomColumnDisplayTextEventArgs : EventArgs {
    public CustomColumnDisplayTextEventArgs(GridColumn column, int listSourceRowIndex, object value, string displayText) { Column = column; ListSourceRowIndex = listSourceRowIndex; Value = value; DisplayText = displayText; }
    public GridColumn Column { get; }
    public int ListSourceRowIndex { get; }
    public object Value { get; }
    public string DisplayText { get; set; }
    /// <summary>The stand-in draws no group rows, so this is false unless the raiser says otherwise.</summary>
    public bool IsForGroupRow { get; set; }
    public int GroupRowHandle { get; set; }
}
