// Stand-in for DevExpress (DevExpress.XtraTreeList.Nodes.TreeListNode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTreeList.Nodes;

public class TreeListNode : TreeNode {
    public TreeListNode(int id, object row) { Id = id; Row = row; Text = Convert.ToString(row); }
    public int Id { get; }
    internal object Row { get; }
    public bool Selected => TreeView?.SelectedNode == this;
}
