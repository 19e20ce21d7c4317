/*
 * Edits a group record made of a name field and a tree of resources with recursive checkboxes.
 * SetSelect has the base class load the record and then checks the resources that belong to the
 * group. SaveChanges saves the base record first, then deletes every GBRessourceTermingruppe row
 * for the group's ID and inserts one row for each checked resource. While the code itself changes
 * checkboxes (in Addnew, SetSelect, SaveChanges or Delete), an updating flag stops ItemChecked
 * from marking the control changed. A block flag makes SetSelect do nothing while SaveChanges
 * runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.ComponentModel;
using VELVORA.Core.Forms;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.GEObüro.Data.OleDb;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBTermingruppe : GBObjekt
    {
        private VELVORA.Core.Forms.Controls.GBTextBox name;

        private VELVORA.Terminkalender.Controls.RessourceTreeListView ressourceTreeListView;
        /// <summary>
        /// Set only for the duration of SaveChanges, so any SetSelect call that arrives during the
        /// save returns at once and does not reload the tree.
        /// </summary>
        private bool blockSetSelect = false;

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        /// <summary>
        /// Becomes true when a checkbox changes outside an update block; HasChanges combines it
        /// with the base record's changes.
        /// </summary>
        private bool hasCheckChanged = false;

        public GBTermingruppe()
        {
            //
            // Erforderlich für Windows.Forms-Klassenkompositions-Designer
            //
            InitializeComponent();
            // The handler is attached after InitializeComponent, so the designer's initial
            // CheckedRessourceIDs assignment happens before anyone is listening.
            ressourceTreeListView.ItemChecked += new ItemCheckedEventHandler(ressourceTreeListView_ItemChecked);
        }

        private System.ComponentModel.IContainer components;

        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Vom Komponenten-Designer generierter Code
        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBTermingruppe));
            System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer treeListViewItemCollectionComparer1 = new System.Windows.Forms.TreeListViewItemCollection.TreeListViewItemCollectionComparer();
            this.name = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.ressourceTreeListView = new VELVORA.Terminkalender.Controls.RessourceTreeListView();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // name
            // 
            resources.ApplyResources(this.name, "name");
            this.name.Name = "name";
            this.name.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // ressourceTreeListView
            // 
            this.ressourceTreeListView.CheckBoxes = VELVORA.Core.Forms.CheckBoxesTypes.Recursive;
            this.ressourceTreeListView.CheckedRessourceIDs = new int[0];
            treeListViewItemCollectionComparer1.Column = 0;
            treeListViewItemCollectionComparer1.SortOrder = System.Windows.Forms.SortOrder.Ascending;
            this.ressourceTreeListView.Comparer = treeListViewItemCollectionComparer1;
            this.ressourceTreeListView.HideSelection = false;
            resources.ApplyResources(this.ressourceTreeListView, "ressourceTreeListView");
            this.ressourceTreeListView.Name = "ressourceTreeListView";
            this.ressourceTreeListView.UseCompatibleStateImageBehavior = false;
            this.ressourceTreeListView.Where = "ID = -1";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.name);
            this.layoutControl1.Controls.Add(this.ressourceTreeListView);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(1084, 544);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ressourceTreeListView;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(1064, 500);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.name;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(1064, 24);
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.TextSize = new System.Drawing.Size(31, 13);
            // 
            // GBTermingruppe
            // 
            this.Controls.Add(this.layoutControl1);
            this.Name = "GBTermingruppe";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion



#region update
        /// <summary>
        /// This is a single flag, not a counter: EndUpdate clears it no matter how many BeginUpdate
        /// calls came before.
        /// </summary>
        private bool isUpdating = false;

        private void BeginUpdate()
        {
            isUpdating = true;
        }

        private void EndUpdate()
        {
            isUpdating = false;
        }

        private bool IsUpdating()
        {
            return isUpdating;
        }

#endregion

        protected override void Addnew()
        {
            try
            {
                BeginUpdate();
                // The checks are cleared inside the update block, so a new empty record does not
                // start out marked as changed.
                ressourceTreeListView.CheckedRessourceIDs = new int[] { };
                base.Addnew();
            }
            finally
            {
                EndUpdate();
            }
        }

        public override void SetSelect(SelectEventArgs e)
        {
            if (blockSetSelect)
                return;
            BeginUpdate();
            try
            {
                // With an element ID, the base loads the record, the "ID = -1" filter is removed,
                // and the group's resources are checked; Convert.ToInt32 throws for IDs that are
                // not numeric.
                if (e.ElementId != null)
                {
                    base.SetSelect(e);
                    ressourceTreeListView.Where = "";
                    ressourceTreeListView.SelectRessourcesPerGroup(Convert.ToInt32(e.ElementId));
                }
                else if (ds != null && ds.Tables.Count > 0)
                {
                    ds.Tables[0].Clear();
                    ressourceTreeListView.Where = "ID = -1";
                }
                ressourceTreeListView.ExpandAll();

                // The flag is reset after loading, so checks applied while loading do not count as
                // user changes.
                ResetCheckedChanged();
            }
            finally
            {
                EndUpdate();
            }
        }

        private void ResetCheckedChanged()
        {
            hasCheckChanged = false;
        }

        private void SetCheckedChanged()
        {
            hasCheckChanged = true;
        }

        private bool IsCheckedChanged()
        {
            return hasCheckChanged;
        }

        public override bool HasChanges()
        {
            return IsCheckedChanged() || base.HasChanges();
        }

        public override void SaveChanges()
        {
            blockSetSelect = true;
            BeginUpdate();
            try
            {
                // The checked IDs are captured before the base save, and the dirty flag is reset
                // at the same point.
                int[] checkedRessIDs = ressourceTreeListView.CheckedRessourceIDs;
                ResetCheckedChanged();
                base.SaveChanges();
                // The ID is read from the first row of the first table, so the base save must
                // leave the saved record there.
                int ID = (int)ds.Tables[0].Rows[0]["ID"];
                // All existing links are removed first; with nothing checked, the group ends up
                // with no resources.
                String str_sql = String.Format("delete from GBRessourceTermingruppe where #Termingruppe={0}", ID);
                GBDB.Instance.CreateCommand(str_sql).ExecuteNonQuery();
                if (checkedRessIDs.Length > 0)
                {

                    StringBuilder strId = new StringBuilder();

                    foreach (int i in checkedRessIDs)
                    {
                        strId.Append(i);
                        strId.Append(",");
                    }
                    // Drops the trailing comma: checked IDs {3, 7} become "3,7".
                    strId.Length = strId.Length - 1;


                    str_sql = "insert into GBRessourceTermingruppe ( #Termingruppe, #Ressource)";
                    // Selecting from GBRessource means that only IDs which exist there get
                    // inserted.
                    str_sql += " select {0},GBRessource.ID from GBRessource where GBRessource.ID in ({1});";
                    str_sql = String.Format(str_sql, ID, strId.ToString());
                    GBDB.Instance.CreateCommand(str_sql).ExecuteNonQuery();
                }
            }
            finally
            {
                EndUpdate();
                // blockSetSelect is cleared last, after EndUpdate, so SetSelect stays blocked
                // until the whole save is finished.
                blockSetSelect = false;
            }
        }

        protected override bool Delete()
        {
            BeginUpdate();
            try
            {
                return base.Delete();
            }
            finally
            {
                EndUpdate();
            }

        }
        private void ressourceTreeListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (IsUpdating())
            {
                return;
            }
            this.SetCheckedChanged();
        }
        public override bool WriteReport(Reports.ReportWriter rp)
        {
            // The resource list goes into the report ahead of the base content.
            rp.WriteListView(ressourceTreeListView);
            return base.WriteReport(rp);
        }

    }
}
