/*
 * Shows a tree whose selected node is painted in a highlight colour, and reports the selection to
 * the surrounding FormDetail by setting its ID. The BeforeSelect handler restores the background
 * of the old node and the AfterSelect handler paints the new one, so only one node is coloured at
 * a time. Node IDs come from the "ID" column of a DataRow in the node's Tag, and subclasses may
 * override this lookup. A lazily built context menu item triggers the menu manager's delete for
 * the selected row.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;

//Workaround!!!
using XtraBars = global::DevExpress.XtraBars.Docking;

using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Components;
using VELVORA.Ressource;
using VELVORA.GEObüro.ML;
using VELVORA.Core;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	/// <summary>
	/// Ein TreeView mit farblich markierter Auswahl und Platz für einen Toolbar
	/// </summary>
    public class SelectableTree:GBControl
	{
        #region Felder und Eigenschaften

        /// <summary>
        /// Used by treeView1_AfterSelect as the background of the selected node.
        /// </summary>
        private Color highlightColor = Color.LightGray;
		public Color HighlightColor
		{
			get{return highlightColor;}
			set{highlightColor = value;}
		}

		protected GBTreeView treeView1;

        /// <summary>
        /// When false, selecting a node no longer changes the ID of the owning FormDetail.
        /// </summary>
        public bool SetFormId { get; set; } = true;
        #endregion

        private MenuItem deleteItem;		// Menü löschen ...

        private System.ComponentModel.Container components;

		protected bool intern;

		public SelectableTree()
		{
			InitializeComponent();
		}

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VELVORA.GEObüro.Windows.Forms.Controls.SelectableTree));
            this.treeView1 = new VELVORA.Core.Forms.Controls.GBTreeView();
            this.SuspendLayout();

            this.treeView1.AllowDrop = true;
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.FullRowSelect = true;
            this.treeView1.Name = "treeView1";
            this.treeView1.ShowLines = false;
            this.treeView1.ShowRootLines = false;
            this.treeView1.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeCollapse);
            this.treeView1.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);

            this.Controls.Add(this.treeView1);
            this.Name = "SelectableTree";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        /// <summary>
        /// schließt eventuell gestartetes editieren des Nodes
        /// </summary>
        public void EndNodeEdit()
		{
			TreeNode node = treeView1.SelectedNode;
			if (node != null)
			{
				EndNodeEdit(node);
			}
		}

		/// <summary>
		/// schließt eventuell gestartetes editieren des Nodes
		/// </summary>
		private void EndNodeEdit(TreeNode node)
		{
			if (node.IsEditing)
			{
				node.EndEdit(false);
			}
		}

		/// <summary>
		/// Runs before the selection changes, so SelectedNode is still the old node, whose
		/// background is reset to the tree's own colour.
		/// </summary>
		private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			if (treeView1.SelectedNode != null)
			{
				treeView1.SelectedNode.BackColor = treeView1.BackColor;
			}
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (SetFormId)
            {
                Form fo = FindForm();
                // When the control sits in a floating dock window, the FormDetail is that window's
                // owner rather than the window itself.
                XtraBars.FloatForm gff = fo as XtraBars.FloatForm;
                if (gff != null)
                {
                    fo = gff.Owner;
                }
                FormDetail fd = fo as FormDetail;
                if (fd != null)
                {
                    string newID = getTreeNodeID(e.Node);
                    // The ID is only assigned when it differs, so reselecting a node that has the
                    // same ID leaves the form untouched.
                    if (fd.ID != newID)
                    {
                        fd.ID = newID;
                    }
                }

            }
            if (treeView1.SelectedNode != null)
            {
                treeView1.SelectedNode.BackColor = HighlightColor;
            }

        }

        /// <summary>
        /// Nodes without a DataRow Tag yield "-3"; for example, a plain group node selected under a
        /// FormDetail sets its ID to "-3".
        /// </summary>
        protected virtual string getTreeNodeID(TreeNode node)
        {
            DataRow row = node.Tag as DataRow;
            string retVal;
            if (row != null)
            {
                retVal = row["ID"].ToString();
            }
            else
            {
                retVal = "-3";
            }
            return retVal;
        }
		protected MenuItem DeleteItem
		{
			get
			{
				// Created on first access and reused afterwards, so each access returns the same
				// menu item.
				if(deleteItem == null)
				{
					deleteItem = new ContextMenuItem(ml.ml_string(54,"löschen"),Icons16.Delete_Red_16x16,Shortcut.None,new EventHandler(menuLoeschen_Click));
				}
				return deleteItem;
			}
		}

		protected void menuLoeschen_Click(object sender, EventArgs e)
		{
			if(treeView1.SelectedNode != null)
			{
				//Schutz vor gelöschtem Element!!!
				DataRow dr = treeView1.SelectedNode.Tag as DataRow;
				// Delete is only requested for nodes backed by a DataRow.
				if(dr != null)
				{
					if(dr["ID"].ToString() != null)
					{
						FormDetail.MenuManager.PerformDelete();
					}
				}
			}
		}

		private void treeView1_BeforeCollapse(object sender, TreeViewCancelEventArgs e)
		{
			// Cancelling the collapse of nodes without a parent keeps root nodes always expanded.
			if (e.Node.Parent == null) e.Cancel = true;
		}
	}
}
