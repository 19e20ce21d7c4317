// Stand-in for DevExpress (DevExpress.XtraTreeList.TreeList): plain Windows Forms, no look and feel of its own.
using System.Collections;
using System.IO;
using DevExpress.Data;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList;

public class TreeList : TreeView, ISupportInitialize, ISupportXtraSerializer {
    object dataSource;
    public TreeList() { AfterSelect += (s, e) => FocusedNodeChanged?.Invoke(this, EventArgs.Empty); }
    public List<TreeListColumn> Columns { get; } = new List<TreeListColumn>();
    public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
    public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
    public string KeyFieldName { get; set; } = "ID";
    public string ParentFieldName { get; set; } = "ParentID";
    public BaseEdit ActiveEditor => null;
    public TreeListColumn FocusedColumn { get; set; }
    public TreeListNode FocusedNode { get => SelectedNode as TreeListNode; set => SelectedNode = value; }
    public List<TreeListNode> Selection => SelectedNode is TreeListNode n ? new List<TreeListNode> { n } : new List<TreeListNode>();
    /// <summary>Makes a node for each row, under the row whose key is its parent key.</summary>
    public object DataSource { get => dataSource; set { dataSource = value; ReloadNodes(); } }
    void ReloadNodes() {
        BeginUpdate(); Nodes.Clear();
        var rows = DataSourceHelper.GetList(dataSource, "");
        var byKey = new Dictionary<object, TreeListNode>();
        var nodes = new List<TreeListNode>();
        for (var i = 0; i < rows.Count; i++) { var n = new TreeListNode(i, rows[i]); nodes.Add(n); var key = Field(rows[i], KeyFieldName); if (key != null && !byKey.ContainsKey(key)) byKey[key] = n; }
        foreach (var n in nodes) { var parent = Field(n.Row, ParentFieldName); (parent != null && byKey.TryGetValue(parent, out var p) && p != n ? p.Nodes : Nodes).Add(n); }
        EndUpdate();
        NodesReloaded?.Invoke(this, EventArgs.Empty);
    }
    static object Field(object row, string name) => string.IsNullOrEmpty(name) ? null : TypeDescriptor.GetProperties(row).Find(name, false)?.GetValue(row);
    public object GetRow(int nodeId) => DataSourceHelper.GetList(dataSource, "") is IList l && nodeId >= 0 && nodeId < l.Count ? l[nodeId] : null;
    public TreeListHitInfo CalcHitInfo(Point point) => new TreeListHitInfo(GetNodeAt(point) as TreeListNode);
    public void SaveLayoutToStream(Stream stream) => LayoutSerializer.Save(new KeyValuePair<string, object>[0], "", stream);
    public void RestoreLayoutFromStream(Stream stream) => LayoutSerializer.Restore(new KeyValuePair<string, object>[0], stream, v => true);
    public void BeginInit() { }
    public void EndInit() { }
    public event EventHandler NodesReloaded;
    public event EventHandler FocusedNodeChanged;
    public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
    public event CancelEventHandler ShowingEditor;
}
