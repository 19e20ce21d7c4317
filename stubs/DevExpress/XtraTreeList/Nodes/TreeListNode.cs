// Stand-in for DevExpress (DevExpress.XtraTreeList.Nodes.TreeListNode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTreeList.Nodes;

public class TreeListNode : TreeNode {
    object[] values = new object[0];
    public TreeListNode(int id, object row) { Id = id; Row = row; Text = Convert.ToString(row); }
    /// <summary>A node with its own cell values (the first one is shown as its text).</summary>
    public TreeListNode(int id, object[] values, object tag) { Id = id; this.values = values ?? new object[0]; Tag = tag; Text = this.values.Length > 0 ? Convert.ToString(this.values[0]) : ""; }
    public TreeListNode ParentNode => Parent as TreeListNode;
    /// <summary>The node's value in the column of the given index.</summary>
    public object GetValue(int columnIndex) => columnIndex >= 0 && columnIndex < values.Length ? values[columnIndex] : null;
    public void SetValue(int columnIndex, object value) {
        if (columnIndex >= values.Length) Array.Resize(ref values, columnIndex + 1);
        values[columnIndex] = value;
        if (columnIndex == 0) Text = Convert.ToString(value);
    }
    public int Id { get; }
    internal object Row { get; }
    public bool Selected => TreeView?.SelectedNode == this;
    public bool Expanded { get => IsExpanded; set { if (value) Expand(); else Collapse(); } }
}
