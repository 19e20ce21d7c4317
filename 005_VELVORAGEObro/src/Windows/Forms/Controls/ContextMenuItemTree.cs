/*
 * Extends the drag-and-drop tree with context menu entries that expand or collapse a whole branch,
 * and loads query results into a DataTable. A ContextMenu is created when the handle is created
 * outside design mode. Each time the menu is set, the expand, collapse and separator items are
 * appended and Popup is hooked. On popup the node under the cursor goes into currentClickedNode,
 * which decides item visibility and is the target of both menu clicks. FillDataTable runs the
 * subclass's GetSelect into a reused DataTable held in a DataSet.
 */
using System;
using System.Drawing;
using System.Data;
using System.Data.OleDb;

using DevExpress.XtraTreeList;

using VELVORA.Core.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms.Components; 

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Zeigt ein ContextMenu auf einer TreeView
	/// </summary>
	public partial class ContextMenuItemTree : DragDropTree
	{
		#region Members
		private System.Windows.Forms.MenuItem menuItemExpand;
		private System.Windows.Forms.MenuItem menuItemCollapse;
		private System.Windows.Forms.MenuItem menuItemExpandTrenner;

		protected System.Windows.Forms.TreeNode currentClickedNode;

		//wenn keine Inhalte bezogen werden fehlen die Spalten folder name ..
		protected DataTable dt;
		private DataSet dataSet;
		#endregion
		#region Constructors

		#endregion
		#region Overrides

		protected override void OnHandleCreated(EventArgs e)
		{
			// Assigning the menu here raises OnContextMenuChanged, which adds the standard items.
			if (!DesignMode)
				if (ContextMenu == null) ContextMenu = new System.Windows.Forms.ContextMenu();

			base.OnHandleCreated(e);
		}

		protected override void OnContextMenuChanged(EventArgs e)
		{
			base.OnContextMenuChanged(e);

			this.menuItemExpand = MenuItemFactory.CreateContextMenuItem(ml.ml_string(2796, "aufklappen"), new System.EventHandler(this.expandItem_Click), -1, "GEObüroMain");
			this.menuItemCollapse = MenuItemFactory.CreateContextMenuItem(ml.ml_string(1980, "zuklappen"), new System.EventHandler(this.collapseItem_Click), -1, "GEObüroMain");
			this.menuItemExpandTrenner = MenuItemFactory.CreateContextMenuItem("-");
			ContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.menuItemExpand, 
                                                                                  this.menuItemCollapse, 
                                                                                  this.menuItemExpandTrenner });
            ContextMenu.Popup += new System.EventHandler(this.ContextMenu_Popup);
		}

		#endregion 
		#region ContextMenu
		protected virtual void ContextMenu_Popup(object sender, EventArgs e)
		{
			System.Windows.Forms.Form f = this.FindForm();
			if (f != null && f.IsMdiChild)
				f.Activate();//zum aktivieren? sonst fehler

			// The screen cursor position is converted to tree coordinates. A click on empty space
			// gives null, which hides all three items.
			currentClickedNode = treeView1.GetNodeAt(treeView1.PointToClient(System.Windows.Forms.Cursor.Position));
			this.setExpandItemVisible();
			this.setCollapseItemVisible();
		}
		#endregion
		#region DataTable
		/// <summary>
		/// The SQL that reads the items below the given id; each tree names its own.
		/// </summary>
		protected virtual string GetSelect(string id)
		{
			// Subclasses must override this before FillDataTable is called, otherwise it throws.
			throw new NotImplementedException("Bitte noch ein Select definieren");
		}

		public void FillDataTable(string id, string tableName)
		{
			string SQlString = GetSelect(id);
			using (OleDbConnection con = GBDB.Instance.CreateConnection())
			{
				using (OleDbDataAdapter ada = GBDB.Instance.CreateDataAdapter(SQlString, con))
				{
					// Rows from the previous fill are cleared, but the table object and its
					// columns are reused, so the adapter fills the table registered under the
					// given name.
					this.InitDataTable(tableName);
					ada.Fill(this.dataSet, dt.TableName);
				}
			}
		}

		/// <summary>
		/// DataTable muss hier noch initialisiert werden
		/// </summary>
		private void InitDataTable(string tableName)
		{
			if (this.dt == null)
				this.dt = new DataTable();
			else
				this.dt.Clear();

			this.dt.TableName = tableName;

			if (this.dataSet == null)
				this.dataSet = new DataSet();

			if (!this.dataSet.Tables.Contains(this.dt.TableName))
				this.dataSet.Tables.Add(this.dt);
		}
		#endregion
		#region Methoden
		private void setExpandItemVisible()
		{
			//Es muessen noch Unter-Items bestehen und muessen geaoffnet & ausgewaehlt sein
			bool visible = currentClickedNode != null && !this.isCompleteExpanded(currentClickedNode);
			this.menuItemExpand.Visible = visible;

			// The separator depends only on whether the node has children, independent of the
			// expand item.
			this.menuItemExpandTrenner.Visible = currentClickedNode != null && currentClickedNode.Nodes.Count > 0;
		}

		private void setCollapseItemVisible()
		{
			//es muss noch mind. 1 Unter-Item bestehen
			this.menuItemCollapse.Visible = currentClickedNode != null && currentClickedNode.IsExpanded;
		}

		/// <summary>
		/// Nodes auf complete expanded pruefen
		/// </summary>
		/// <param name="node">zu pruefender Node</param>
		/// <returns>true wenn alles aufgeklappt ist</returns>
		private bool isCompleteExpanded(System.Windows.Forms.TreeNode node)
		{
			// Recursive check: a leaf counts as expanded, a collapsed node with children does not,
			// and an expanded node counts only if all its children do. An expanded root with one
			// collapsed child that has children returns false, so "aufklappen" stays visible.
			bool isExpanded = true;
			if (node.IsExpanded)
			{
				foreach (System.Windows.Forms.TreeNode kid in node.Nodes)
				{
					//traversieren
					isExpanded = isCompleteExpanded(kid);
					if (!isExpanded)
						break;
				}
			}
			else
			{
				//es muessen Unter-Items bestehen
				if (node.Nodes.Count > 0)
				{
					isExpanded = false;
				}
			}
			return isExpanded;
		}

        protected void hideExpandTrenner()
        {
            // The menu items exist only after OnContextMenuChanged has run, hence the null check.
            if (this.menuItemExpandTrenner != null)
                this.menuItemExpandTrenner.Visible = false;
        }
		#endregion
		#region menuItemEvents
		protected void expandSelectedNode()
		{
			if (treeView1.SelectedNode != null)
			{
				try
				{
					// EndUpdate sits in finally so drawing resumes even if expanding throws.
					treeView1.BeginUpdate();
					System.Windows.Forms.TreeNode currNode = treeView1.SelectedNode;
					expandNode(currNode);
				}
				finally
				{
					treeView1.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Node/Uebergeordente Nodes expanden
		/// </summary>
		/// <param name="currNode"></param>
		protected void expandNode(System.Windows.Forms.TreeNode currNode)
		{
			if (!currNode.IsExpanded)
				currNode.Expand();
			// Every ancestor is expanded too, so the node becomes visible.
			while (currNode.Parent != null)
			{
				currNode = currNode.Parent;
				currNode.Expand();
			}

			this.setExpandItemVisible();
		}

		private void expandItem_Click(object sender, EventArgs e)
		{
			// Acts on the node that was under the cursor when the menu opened, not on the selected
			// node.
			currentClickedNode.ExpandAll();
		}

		private void collapseItem_Click(object sender, EventArgs e)
		{
			collapseAll(currentClickedNode);//ohne selectierten node zusammklappen
		}

		/// <summary>
		/// Alle Nodes zuklappen
		/// </summary>
		/// <param name="n"></param>
		private void collapseAll(System.Windows.Forms.TreeNode n)
		{
			// Each descendant is collapsed as well, so reopening the node shows its children
			// collapsed.
			n.Collapse();
			foreach (System.Windows.Forms.TreeNode kid in n.Nodes)
				collapseAll(kid);
		}
		#endregion

		#region typo
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// treeView1
			// 
			this.treeView1.LineColor = Color.Black;
			//
			// ContextMenuItemTree
			//
			this.Name = "ContextMenuItemTree";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
