// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.QueryResultValueEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

/// <summary>Asks for the value that a closing popup gives its editor.</summary>
public class QueryResultValueEventArgs : EventArgs {
    public QueryResultValueEventArgs(object value) { Value = value; }
    public object Value { get; set; }
}
