// Stand-in for DevExpress (DevExpress.XtraTreeList.Nodes.TreeListNodes.FirstNode): plain Windows Forms, no look and feel of its own.
// The stand-in's nodes sit in the Windows Forms node collection of the tree, so the members that DevExpress's node
// collection adds come as extension members.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList;

public static class TreeListNodesExtensions {
    extension(TreeNodeCollection nodes) {
        /// <summary>The first node of the collection, else null.</summary>
        public TreeListNode FirstNode => nodes.Count > 0 ? nodes[0] as TreeListNode : null;
        /// <summary>The last node of the collection, else null.</summary>
        public TreeListNode LastNode => nodes.Count > 0 ? nodes[nodes.Count - 1] as TreeListNode : null;
    }
}
