// Stand-in for DevExpress (DevExpress.XtraTreeList.Nodes.TreeListNode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTreeList.Nodes;

public class TreeListNode : TreeNode {
    object[] values = new object[0];
    public TreeListNode(int id, object row) { Id = id; Row = row; Text = Convert.ToString(row); }
    /// <summary>A node with its own cell values (the first one is shown as its text).</summary>
    public TreeListNode(int id, object[] values, object tag) { Id = id; this.values = values ?? new object[0]; Tag = tag; Text = this.values.Length > 0 ? Convert.ToString(this.values[0]) : ""; }
    public TreeListNode ParentNode => Parent as TreeListNode;
    public DevExpress.XtraTreeList.TreeList TreeList => TreeView as DevExpress.XtraTreeList.TreeList;
    public new TreeListNode PrevNode => base.PrevNode as TreeListNode;
    public new TreeListNode NextNode => base.NextNode as TreeListNode;
    /// <summary>The node's value in the column of the given index.</summary>
    public object GetValue(int columnIndex) => columnIndex >= 0 && columnIndex < values.Length ? values[columnIndex] : null;
    public void SetValue(int columnIndex, object value) {
        if (columnIndex >= values.Length) Array.Resize(ref values, columnIndex + 1);
        values[columnIndex] = value;
        if (columnIndex == 0) Text = Convert.ToString(value);
    }
    /// <summary>The node's value in a column, given by column, field name or column index.</summary>
    public object this[object columnID] {
        get {
            if (columnID is int index) return GetValue(index);
            var fieldName = columnID is DevExpress.XtraTreeList.Columns.TreeListColumn column ? column.FieldName : columnID as string;
            if (Row != null) return TypeDescriptor.GetProperties(Row).Find(fieldName, false)?.GetValue(Row);
            return GetValue((TreeView as TreeList)?.Columns.FindIndex(c => c.FieldName == fieldName) ?? -1);
        }
    }
    public bool Focused => TreeView?.SelectedNode == this;
    /// <summary>Expands the node, and with expandChildren all nodes below it.</summary>
    public void Expand(bool expandChildren) { if (expandChildren) ExpandAll(); else Expand(); }
    public int Id { get; }
    internal object Row { get; }
    public bool Selected => TreeView?.SelectedNode == this;
    public bool Expanded { get => IsExpanded; set { if (value) Expand(); else Collapse(); } }
}
