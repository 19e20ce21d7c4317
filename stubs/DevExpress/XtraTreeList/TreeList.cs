// Stand-in for DevExpress (DevExpress.XtraTreeList.TreeList): plain Windows Forms, no look and feel of its own.
using System.Collections;
using System.IO;
using DevExpress.Data;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList;

/// <summary>
/// Shows data-source rows or appended value arrays as Windows Forms tree nodes, nested by key and
/// parent key; unlike DevExpress, it draws no columns or cells.
/// </summary>
public class TreeList : TreeView, ISupportInitialize, ISupportXtraSerializer {
    object dataSource;
    TreeListNode oldFocusedNode;
    public TreeList() {
        BeforeSelect += (s, e) => oldFocusedNode = SelectedNode as TreeListNode;
        AfterSelect += (s, e) => FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(oldFocusedNode, e.Node as TreeListNode));
        AfterExpand += (s, e) => SetStateImage(e.Node as TreeListNode);
        AfterCollapse += (s, e) => SetStateImage(e.Node as TreeListNode);
        // An edited node text is the value of the first column.
        AfterLabelEdit += (s, e) => {
            if (e.CancelEdit || e.Label == null || !(e.Node is TreeListNode node)) return;
            node.SetValue(0, e.Label);
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(node, Columns.FirstOrDefault(), e.Label));
        };
    }
    /// <summary>The images that GetStateImage picks from.</summary>
    public ImageList StateImageList { get => ImageList; set => ImageList = value; }
    void SetStateImage(TreeListNode node) {
        if (node == null || GetStateImage == null) return;
        var args = new GetStateImageEventArgs(node);
        GetStateImage(this, args);
        node.ImageIndex = node.SelectedImageIndex = args.NodeImageIndex;
    }
    IEnumerable<TreeListNode> AllNodes(TreeNodeCollection nodes) => nodes.OfType<TreeListNode>().SelectMany(n => new[] { n }.Concat(AllNodes(n.Nodes)));
    /// <summary>The node of the row with the given key.</summary>
    public TreeListNode FindNodeByKeyID(object keyID) => AllNodes(Nodes).FirstOrDefault(n => Equals(Field(n.Row, KeyFieldName), keyID));
    /// <summary>The node of the row with the given index in the data source.</summary>
    public TreeListNode FindNodeByID(int nodeID) => AllNodes(Nodes).FirstOrDefault(n => n.Id == nodeID);
    public void SetFocusedNode(TreeListNode node) => FocusedNode = node;
    /// <summary>The first node, at any level, that the predicate accepts; else null.</summary>
    public TreeListNode FindNode(Predicate<TreeListNode> match) => AllNodes(Nodes).FirstOrDefault(n => match(n));
    public void ClearNodes() => Nodes.Clear();
    public void BeginUnboundLoad() => BeginUpdate();
    public void EndUnboundLoad() => EndUpdate();
    int appendedNodes;
    /// <summary>Adds a node with the given cell values (object[]) below the parent node, or at the top without one.</summary>
    public TreeListNode AppendNode(object nodeData, TreeListNode parentNode, object tag = null) {
        var node = new TreeListNode(-1 - appendedNodes++, nodeData as object[], tag);
        (parentNode?.Nodes ?? Nodes).Add(node);
        SetStateImage(node);
        return node;
    }
    public object GetFocusedRow() => FocusedNode?.Row;
    /// <summary>Writes the nodes (indented by level) with their texts in the visible columns as an HTML page.</summary>
    public void ExportToHtml(Stream stream, DevExpress.XtraPrinting.HtmlExportOptions options) {
        // The options argument is ignored here, unlike DevExpress, which applies it to the export.
        var columns = Columns.Where(c => c.Visible).ToList();
        var rows = AllNodes(Nodes).Select(n => columns.Count == 0 ? new[] { new string('\u00a0', 2 * n.Level) + n.Text }
            : columns.Select((c, i) => (i == 0 ? new string('\u00a0', 2 * n.Level) : "") + Convert.ToString(n[c])).ToArray());
        DevExpress.XtraPrinting.HtmlExport.WritePage(stream, DevExpress.XtraPrinting.HtmlExport.Table(columns.Select(c => c.Caption ?? c.FieldName), rows));
    }
    public TreeListColumnCollection Columns { get; } = new TreeListColumnCollection();
    public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
    public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
    public TreeListOptionsMenu OptionsMenu { get; } = new TreeListOptionsMenu();
    public string KeyFieldName { get; set; } = "ID";
    public string ParentFieldName { get; set; } = "ParentID";
    /// <summary>
    /// Always null here, unlike DevExpress, which returns the cell editor while one is open.
    /// </summary>
    public BaseEdit ActiveEditor => null;
    public TreeListColumn FocusedColumn { get; set; }
    public TreeListNode FocusedNode { get => SelectedNode as TreeListNode; set => SelectedNode = value; }
    /// <summary>
    /// Holds at most the focused node, unlike DevExpress, which lists every selected node when
    /// multiselect is on.
    /// </summary>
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
        foreach (var n in nodes) SetStateImage(n);
        if (OptionsBehavior.AutoPopulateColumns && Columns.Count == 0 && rows.Count > 0)
            foreach (PropertyDescriptor p in TypeDescriptor.GetProperties(rows[0])) Columns.Add(new TreeListColumn { FieldName = p.Name, Name = p.Name, Caption = p.DisplayName });
        EndUpdate();
        NodesReloaded?.Invoke(this, EventArgs.Empty);
    }
    static object Field(object row, string name) => string.IsNullOrEmpty(name) ? null : TypeDescriptor.GetProperties(row).Find(name, false)?.GetValue(row);
    public object GetRow(int nodeId) => DataSourceHelper.GetList(dataSource, "") is IList l && nodeId >= 0 && nodeId < l.Count ? l[nodeId] : null;
    public TreeListHitInfo CalcHitInfo(Point point) => new TreeListHitInfo(GetNodeAt(point) as TreeListNode);
    /// <summary>
    /// Passes an empty set of settings, unlike DevExpress, which saves the tree's column layout.
    /// </summary>
    public void SaveLayoutToStream(Stream stream) => LayoutSerializer.Save(new KeyValuePair<string, object>[0], "", stream);
    public void RestoreLayoutFromStream(Stream stream) => LayoutSerializer.Restore(new KeyValuePair<string, object>[0], stream, v => true);
    public void BeginInit() { }
    public void EndInit() { }
    public event EventHandler NodesReloaded;
    public event FocusedNodeChangedEventHandler FocusedNodeChanged;
    public event GetStateImageEventHandler GetStateImage;
    /// <summary>
    /// This stub never raises NodeCellStyle or ShowingEditor, unlike DevExpress, which raises them
    /// while painting cells and before opening an editor.
    /// </summary>
    public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
    public event CancelEventHandler ShowingEditor;
    /// <summary>The stand-in opens no cell editors, so it never raises this.</summary>
    public event EventHandler ShownEditor;
    public event CellValueChangedEventHandler CellValueChanged;
    public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
    public DevExpress.XtraEditors.Repository.RepositoryItemCollection RepositoryItems { get; } = new DevExpress.XtraEditors.Repository.RepositoryItemCollection();
}
