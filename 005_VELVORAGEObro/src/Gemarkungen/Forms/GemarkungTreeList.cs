using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using VELVORA.GEObüro.Gemarkungen.Data;
using VELVORA.GEObüro.Gemarkungen.Data.Models;
using VELVORA.GEObüro.Gemarkungen.Initializer;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Gemarkungen.Forms
{
    /// <summary>
    /// The land registry levels as a tree: below the root ("Alle") the Länder, below each level the
    /// levels that point at it, each node with the number of its Gemarkungen. The Gemarkungen
    /// themselves are not in the tree; the grid shows those of the focused node.
    /// </summary>
    public class GemarkungTreeList : XtraUserControl
    {
        public event EventHandler TreeListChanged;

        private readonly TreeList treeList;
        private readonly ContextMenuStrip contextMenuStrip;
        private readonly ToolStripMenuItem landToolStripMenuItem;
        private readonly ToolStripMenuItem bezirkToolStripMenuItem;
        private readonly ToolStripMenuItem kreisToolStripMenuItem;
        private readonly ToolStripMenuItem gemeindeToolStripMenuItem;
        private readonly ToolStripMenuItem löschenToolStripMenuItem;
        private readonly ToolStripMenuItem adressenZuordnenToolStripMenuItem;
        private DataRow currentLocation;

        public GemarkungTreeList()
        {
            treeList = new TreeList { Dock = DockStyle.Fill, Name = "treeList", HideSelection = false };
            landToolStripMenuItem = new ToolStripMenuItem(ml.ml_string(12711, "Land"));
            bezirkToolStripMenuItem = new ToolStripMenuItem(ml.ml_string(12712, "Bezirk"));
            kreisToolStripMenuItem = new ToolStripMenuItem(ml.ml_string(12713, "Kreis"));
            gemeindeToolStripMenuItem = new ToolStripMenuItem(ml.ml_string(1121, "Gemeinde"));
            löschenToolStripMenuItem = new ToolStripMenuItem("Löschen");
            adressenZuordnenToolStripMenuItem = new ToolStripMenuItem("Adressen zuordnen");
            var einfügenToolStripMenuItem = new ToolStripMenuItem("Einfügen");
            einfügenToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] { landToolStripMenuItem, bezirkToolStripMenuItem, kreisToolStripMenuItem, gemeindeToolStripMenuItem });
            contextMenuStrip = new ContextMenuStrip();
            contextMenuStrip.Items.AddRange(new ToolStripItem[] { einfügenToolStripMenuItem, löschenToolStripMenuItem, new ToolStripSeparator(), adressenZuordnenToolStripMenuItem });
            treeList.ContextMenuStrip = contextMenuStrip;
            treeList.FocusedNodeChanged += (_, __) => CurrentLocation = (treeList.FocusedNode?.Tag as GemarkungNodeData)?.Row;
            Controls.Add(treeList);
        }

        public TreeList TreeList => treeList;

        public IGemarkungController GemarkungController { get; set; }

        /// <summary>
        /// The row of the focused node; null for the root.
        /// </summary>
        public DataRow CurrentLocation
        {
            get => currentLocation;
            set => currentLocation = value;
        }

        /// <summary>
        /// Builds the tree from the controller's table and connects the context menu; needs the
        /// controller set before.
        /// </summary>
        public void Initialize()
        {
            new GemarkungsTreeListContextMenuInitializer(GemarkungController, this, contextMenuStrip, treeList,
                landToolStripMenuItem, bezirkToolStripMenuItem, kreisToolStripMenuItem, gemeindeToolStripMenuItem,
                löschenToolStripMenuItem, adressenZuordnenToolStripMenuItem);
            RefreshTreeList();
        }

        /// <summary>
        /// Builds the tree anew and focuses the node of the location focused before, if it is still
        /// there.
        /// </summary>
        public void RefreshTreeList()
        {
            var focusedRow = CurrentLocation;
            treeList.BeginUpdate();
            treeList.Nodes.Clear();
            var root = treeList.AppendNode(new object[] { "Alle", CountAllGemarkungen() }, null, new GemarkungNodeData(null));
            var rows = GemarkungController.DataTableGemarkung.Rows.Cast<DataRow>()
                .Where(row => row.RowState != DataRowState.Deleted && (int)row["Typ"] != (int)BaseGemarkungsRepository.Typen.Gemarkung)
                .OrderBy(row => (int)row["Typ"]).ThenBy(row => row["Name"].ToString())
                .ToList();
            var nodes = new Dictionary<DataRow, TreeListNode>();
            foreach (var row in rows)
            {
                var parentRow = GemarkungController.GetLinkRows(row).FirstOrDefault();
                var parentNode = parentRow != null && nodes.TryGetValue(parentRow, out var node) ? node : root;
                nodes[row] = treeList.AppendNode(new object[] { row["Name"], row["Anzahl"] }, parentNode, new GemarkungNodeData(row));
            }
            root.Expanded = true;
            treeList.EndUpdate();
            Select(focusedRow);
        }

        private int CountAllGemarkungen()
        {
            return GemarkungController.DataTableGemarkung.Rows.Cast<DataRow>()
                .Count(r => r.RowState != DataRowState.Deleted && (int)r["Typ"] == (int)BaseGemarkungsRepository.Typen.Gemarkung);
        }

        /// <summary>
        /// Adds a node for a new level row below the parent node.
        /// </summary>
        public TreeListNode AddNodeToTreeWith(string name, DataRow row, TreeListNode parentNode)
        {
            var node = treeList.AppendNode(new object[] { name, row["Anzahl"] }, parentNode, new GemarkungNodeData(row));
            OnTreeListChanged();
            return node;
        }

        /// <summary>
        /// The selected nodes that stand for a level (the root excluded).
        /// </summary>
        public List<TreeListNode> GetSelectedTreeNodes()
        {
            return treeList.Selection.Where(node => (node.Tag as GemarkungNodeData)?.Row != null).ToList();
        }

        /// <summary>
        /// Deletes the rows of the selected nodes and of everything below them.
        /// </summary>
        public void DeleteSelectedNodes()
        {
            foreach (var node in GetSelectedTreeNodes())
            {
                var row = ((GemarkungNodeData)node.Tag).Row;
                GemarkungController.DeleteSubFrom(row);
                row.Delete();
                node.Remove();
            }
            OnTreeListChanged();
        }

        public void SelectFirstNode()
        {
            if (treeList.Nodes.Count > 0)
                treeList.SetFocusedNode((TreeListNode)treeList.Nodes[0]);
        }

        /// <summary>
        /// Focuses the node of the row; for a Gemarkung, which has no node, the node of its level
        /// above. Without a row, or a row not in the tree, the root.
        /// </summary>
        public void Select(DataRow row)
        {
            var levelRow = row;
            if (row != null && row.RowState != DataRowState.Deleted && row.RowState != DataRowState.Detached
                && (int)row["Typ"] == (int)BaseGemarkungsRepository.Typen.Gemarkung)
            {
                levelRow = GemarkungController.GetLinkRows(row).FirstOrDefault();
            }
            var node = FindNode(treeList.Nodes, levelRow);
            if (node != null)
                treeList.SetFocusedNode(node);
            else
                SelectFirstNode();
        }

        private static TreeListNode FindNode(TreeNodeCollection nodes, DataRow row)
        {
            if (row == null)
                return null;
            foreach (TreeListNode node in nodes)
            {
                if (ReferenceEquals((node.Tag as GemarkungNodeData)?.Row, row))
                    return node;
                var child = FindNode(node.Nodes, row);
                if (child != null)
                    return child;
            }
            return null;
        }

        protected virtual void OnTreeListChanged()
        {
            TreeListChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
