// Stand-in for DevExpress (DevExpress.XtraTreeList.CellValueChangedEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList;

public class CellValueChangedEventArgs : EventArgs {
    public CellValueChangedEventArgs(TreeListNode node, TreeListColumn column, object value) { Node = node; Column = column; Value = value; }
    public TreeListNode Node { get; }
    public TreeListColumn Column { get; }
    public object Value { get; }
}
