// Stand-in for DevExpress (DevExpress.XtraTreeList.FocusedNodeChangedEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList;

public class FocusedNodeChangedEventArgs : EventArgs {
    public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) { OldNode = oldNode; Node = node; }
    public TreeListNode OldNode { get; }
    public TreeListNode Node { get; }
}
