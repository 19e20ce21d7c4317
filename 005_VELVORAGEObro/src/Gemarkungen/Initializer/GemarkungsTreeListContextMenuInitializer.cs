/*
 * Connects a tree view's context menu, together with its menu items built elsewhere, to actions on
 * the location tree. Each time the menu opens, the items are enabled or disabled from the focused
 * node and the current selection. The four insert items create a new row of the chosen level in
 * the controller's table, attach it as a child of the focused node and move focus to it. The
 * delete and address items pass their work to the tree wrapper and to the controller. Each node's
 * Tag is expected to hold a GemarkungNodeData.
 */
using DevExpress.XtraTreeList.Nodes;
using VELVORA.GEObüro.Gemarkungen.Data;
using VELVORA.GEObüro.Gemarkungen.Data.Models;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    public class GemarkungsTreeListContextMenuInitializer
    {
        private IGemarkungController gemarkungController;
        private ContextMenuStrip cMStrip;
        private DevExpress.XtraTreeList.TreeList treeList;
        private Forms.GemarkungTreeList gemarkungTreeList;
        private ToolStripMenuItem landToolStripMenuItem;
        private ToolStripMenuItem bezirkToolStripMenuItem;
        private ToolStripMenuItem kreisToolStripMenuItem;
        private ToolStripMenuItem gemeindeToolStripMenuItem;
        private ToolStripMenuItem löschenToolStripMenuItem;
        private ToolStripMenuItem adressenZuordnenToolStripMenuItem;

        /// <summary>
        /// All event wiring happens here, so each instance must be constructed only once per menu,
        /// or every handler would run more than once.
        /// </summary>
        public GemarkungsTreeListContextMenuInitializer(IGemarkungController gemarkungController, Forms.GemarkungTreeList gemarkungTreeList, ContextMenuStrip cMStrip, DevExpress.XtraTreeList.TreeList treeList, ToolStripMenuItem landToolStripMenuItem, ToolStripMenuItem bezirkToolStripMenuItem, ToolStripMenuItem kreisToolStripMenuItem, ToolStripMenuItem gemeindeToolStripMenuItem, ToolStripMenuItem löschenToolStripMenuItem, ToolStripMenuItem adressenZuordnenToolStripMenuItem)
        {
            this.gemarkungController = gemarkungController;
            this.cMStrip = cMStrip;
            this.treeList = treeList;
            this.gemarkungTreeList = gemarkungTreeList;
            this.landToolStripMenuItem = landToolStripMenuItem;
            this.bezirkToolStripMenuItem = bezirkToolStripMenuItem;
            this.kreisToolStripMenuItem = kreisToolStripMenuItem;
            this.gemeindeToolStripMenuItem = gemeindeToolStripMenuItem;
            this.löschenToolStripMenuItem = löschenToolStripMenuItem;
            this.adressenZuordnenToolStripMenuItem = adressenZuordnenToolStripMenuItem;
            this.cMStrip.Opening += cMStrip_Opening;
            this.landToolStripMenuItem.Click += landToolStripMenuItem_Click;
            this.bezirkToolStripMenuItem.Click += bezirkToolStripMenuItem_Click;
            this.kreisToolStripMenuItem.Click += kreisToolStripMenuItem_Click;
            this.gemeindeToolStripMenuItem.Click += gemeindeToolStripMenuItem_Click;
            this.löschenToolStripMenuItem.Click += löschenToolStripMenuItem_Click;
            this.adressenZuordnenToolStripMenuItem.Click += adressenZuordnenToolStripMenuItem_Click;
        }

        /// <summary>
        /// A node whose data has no row, such as a root holder, cannot have addresses assigned.
        /// </summary>
        private void EnableAdressenZuordnen()
        {
            var nodeData = (GemarkungNodeData)treeList.FocusedNode.Tag;
            adressenZuordnenToolStripMenuItem.Enabled = nodeData.Row != null;
        }

        /// <summary>
        /// Delete depends on the multi-selection held by the tree wrapper, not on the focused node.
        /// </summary>
        private void EnableLöschenMenuItem()
        {
            var treeNodes = gemarkungTreeList.GetSelectedTreeNodes();
            löschenToolStripMenuItem.Enabled = treeNodes.Count > 0;
        }

        private void EnableEinfügenMenuItems()
        {
            var nodeData = (GemarkungNodeData)treeList.FocusedNode.Tag;
            landToolStripMenuItem.Enabled = IsEnabled(nodeData.Row, BaseGemarkungsRepository.Typen.Land);
            bezirkToolStripMenuItem.Enabled = IsEnabled(nodeData.Row, BaseGemarkungsRepository.Typen.Bezirk);
            kreisToolStripMenuItem.Enabled = IsEnabled(nodeData.Row, BaseGemarkungsRepository.Typen.Kreis);
            gemeindeToolStripMenuItem.Enabled = IsEnabled(nodeData.Row, BaseGemarkungsRepository.Typen.Gemeinde);
        }

        /// <summary>
        /// A node without a row accepts children of any level. Otherwise only levels numerically
        /// above the row's Typ are offered. Example: for a row with Typ 1, only items whose level
        /// value is greater than 1 are enabled.
        /// </summary>
        private bool IsEnabled(DataRow? row, BaseGemarkungsRepository.Typen typ)
        {
            return row == null || (int)row["Typ"] < (int)typ;
        }

        /// <summary>
        /// Subtracts anzahl from column 1 of the node and then of each ancestor in turn. Recursion
        /// stops at the root, which has no parent and is left unchanged. Example: a value of 5 with
        /// anzahl 2 becomes 3, and each ancestor below the root also drops by 2.
        /// </summary>
        private void SubstactGemarkungFromNode(TreeListNode node, int anzahl)
        {
            TreeListNode? parentNode = node.ParentNode;
            if (parentNode != null)
            {
                var n = (int)node.GetValue(1)!;
                node.SetValue(1, n - anzahl);
                if (parentNode != null)
                {
                    SubstactGemarkungFromNode(parentNode, anzahl);
                }
            }
        }

        private void landToolStripMenuItem_Click(object? sender, EventArgs e)
        {
            AddNode(BaseGemarkungsRepository.Typen.Land);
        }

        private void bezirkToolStripMenuItem_Click(object? sender, EventArgs e)
        {
            AddNode(BaseGemarkungsRepository.Typen.Bezirk);
        }

        private void kreisToolStripMenuItem_Click(object? sender, EventArgs e)
        {
            AddNode(BaseGemarkungsRepository.Typen.Kreis);
        }

        private void gemeindeToolStripMenuItem_Click(object? sender, EventArgs e)
        {
            AddNode(BaseGemarkungsRepository.Typen.Gemeinde);
        }

        /// <summary>
        /// The row is added to the table before the node is created, so the new node already refers
        /// to a stored row. Focusing the new node at the end moves later actions to it.
        /// </summary>
        private void AddNode(BaseGemarkungsRepository.Typen typ)
        {
            var row = NewRow(typ);
            treeList.FocusedNode.Expanded = true;
            var treeListNode = gemarkungTreeList.AddNodeToTreeWith(typ.ToString(), row, treeList.FocusedNode);
            treeList.FocusedNode.Expanded = true;
            treeList.FocusedNode = treeListNode;
        }

        /// <summary>
        /// The default name is the enum name, and the count starts at 0. No ID is set here, so any
        /// ID comes from the table itself.
        /// </summary>
        private DataRow NewRow(BaseGemarkungsRepository.Typen typ)
        {
            var newRow = gemarkungController.DataTableGemarkung.NewRow();
            newRow["Name"] = typ.ToString();
            newRow["Typ"] = (int)typ;
            newRow["Anzahl"] = 0;
            gemarkungController.DataTableGemarkung.Rows.Add(newRow);
            return newRow;
        }

        /// <summary>
        /// The state is recomputed on every opening, because focus and selection may have changed
        /// since the menu was last shown.
        /// </summary>
        private void cMStrip_Opening(object? sender, CancelEventArgs e)
        {
            EnableAdressenZuordnen();
            EnableEinfügenMenuItems();
            EnableLöschenMenuItem();
        }

        private void löschenToolStripMenuItem_Click(object? sender, EventArgs e)
        {
            gemarkungTreeList.DeleteSelectedNodes();
        }

        /// <summary>
        /// The tree's current location is copied to the controller first, because ShowAdresses is
        /// called without arguments.
        /// </summary>
        private void adressenZuordnenToolStripMenuItem_Click(object? sender, EventArgs e)
        {
            gemarkungController.CurrentLocation = gemarkungTreeList.CurrentLocation;
            gemarkungController.ShowAdresses();
        }
    }
}
