// Stand-in for DevExpress (DevExpress.XtraTreeList.GetStateImageEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList;

public class GetStateImageEventArgs : EventArgs {
    public GetStateImageEventArgs(TreeListNode node) { Node = node; }
    public TreeListNode Node { get; }
    /// <summary>The index in the tree's StateImageList; -1 shows no image.</summary>
    public int NodeImageIndex { get; set; } = -1;
}
