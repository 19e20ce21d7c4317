// Stand-in for DevExpress (DevExpress.XtraTreeList.TreeListHitInfo): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList;

public class TreeListHitInfo {
    public TreeListHitInfo(TreeListNode node) { Node = node; }
    public TreeListNode Node { get; }
}
