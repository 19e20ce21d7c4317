/*
 * A DevExpress user control that shows Gemarkung data as a tree beside a grid bound to the
 * controller's DataTableGemarkung, with a search lookup editor above the tree. The constructor
 * only builds the controls; InitializeOn must then be called once with the controller before
 * anything else is used. That call binds the grid, builds the lookup editor, creates the
 * initializers that wire the lookup, grid, context menu and tree, and hooks the controller's
 * Reloaded event to refresh the tree and both repository adapters. FocusOnDataRow keeps the tree
 * and grid selections in step, and CurrentLocation routes through it for rows whose Typ is 4.
 */
using Autofac;
using DevExpress.Data.Filtering;
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Editors;
using VELVORA.GEObüro.Gemarkungen.Initializer;
using VELVORA.GEObüro.XtraGrid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using VELVORA.Core.Collections;

namespace VELVORA.GEObüro.Gemarkungen.Forms;

public class GemarkungsExplorer : DevExpress.XtraEditors.XtraUserControl, IGemarkungsExplorer
{
    /// <summary>
    /// Kept as a field because both the Reloaded handler and FocusOnDataRow with rebuildTree call
    /// RefreshData on it; it stays null until InitializeOn runs.
    /// </summary>
    private GemarkungsTreeListInitializer gemarkungTreeListInitializer = null;
    private DataRow currentLocation;
    IGemarkungController gemarkungsController;
    public event EventHandler CurrentLocationChanged;

    [System.ComponentModel.DefaultValue(null)]
    [System.ComponentModel.Browsable(false)]
    public DataRow CurrentLocation
    {
        get => currentLocation;
        set
        {
            // A null value is ignored, and assigning the same row again does nothing, so
            // CurrentLocationChanged fires only on a real change; the field is set before
            // ResetSelection, so handlers already see the new row.
            if (value != null && !ReferenceEquals(currentLocation, value))
            {
                currentLocation = value;
                ResetSelection(value);

                this.OnCurrentLocationChanged(this, EventArgs.Empty);
            }
        }
    }

    public GemarkungsExplorer()
    {
        InitializeComponent();
        // Runs in the constructor, so the grid column manager already has GemarkungsExecutor
        // registered as a single shared instance before InitializeOn uses it.
        autoGridColumnInitializer1.AutoGridColumnManager.ContainerBuilder.Register<IExecutor>(
            c => new GemarkungsExecutor()).SingleInstance();
    }

    public void InitializeOn(IGemarkungController controller)
    {
        gemarkungsController = controller;
        SetDataSources();

        InitGemarkungenEdit();

        // These initializers are not stored; only the tree initializer is kept, because later code
        // calls it.
        new GemarkungsLookUpEditInitializer((DevExpress.XtraEditors.SearchLookUpEdit)editorWrapperControlGemarkungen.Edit, this, controller);
        new GemarkungsGridInitializer(autoGridColumnInitializer1, gridColumnLand, gridColumnBezirk, gridColumnKreis, gridColumnGemeinde);
        new GemarkungsGridViewInitializer(gridView1, controller, this);
        new GemarkungsGridViewAssignmentInitializer(this, löschenToolStripMenuItem, adressenZuordnenToolStripMenuItem, contextMenuStrip1, gridView1, controller);
        gemarkungTreeListInitializer = new GemarkungsTreeListInitializer(controller, this, gemarkungTree);

        // Focuses on the controller's CurrentLocation, not on this control's own CurrentLocation
        // property.
        gemarkungsController.InitializeGemarkungen += (s, e) => FocusOnDataRow(controller.CurrentLocation);
        gemarkungsController.Reloaded += (_, __) => gemarkungTreeListInitializer.RefreshData();
        // Invalidate runs before LoadData, so the grid column adapter loads fresh data after each
        // reload.
        gemarkungsController.Reloaded += (_, __) =>
        {
            autoGridColumnInitializer1.AutoGridColumnManager.RepositoryItemAdapter.Invalidate();
            autoGridColumnInitializer1.AutoGridColumnManager.RepositoryItemAdapter.LoadData();
        };
    }

    private void InitGemarkungenEdit()
    {
        // The lookup editor resolves its adapter from a separate Autofac container built here, not
        // from the grid column manager's container.
        ContainerBuilder ctx = new();
        Editors.IoC.Register(ctx, true);
        var container = ctx.Build();

        var repositoryItemAdapter = container.Resolve<IRepositoryItemAdapter>();
        editorWrapperControlGemarkungen.IsExecutable = false;
        editorWrapperControlGemarkungen.Attach(repositoryItemAdapter, null);

        // Each call to InitializeOn adds this handler again, and the ones above, to the same
        // controller.
        gemarkungsController.Reloaded += (_, __) =>
        {
            repositoryItemAdapter.Invalidate();
            repositoryItemAdapter.LoadData();
        };
    }


    private void SetDataSources()
    {
        gridControl1.DataSource = this.gemarkungsController.DataTableGemarkung;
    }



    private void ResetSelection(DataRow row)
    {
        // Only rows with Typ 4 move the selection, and for those ID must hold an int; rows of any
        // other type leave the tree and grid as they are.
        var type = (int)row["Typ"];
        var id = (int?)row["ID"];
        if (type == 4)
        {
            this.FocusOnGemarkungId(id.Value);
        }
    }


    /// <summary>
    /// The grid's focused row wins; the tree's current location is used only when the grid has no
    /// focused row.
    /// </summary>
    public DataRow GetFocusedDataRow() => gridView1.GetFocusedDataRow() ?? gemarkungTree.CurrentLocation;

    public void FocusOnGemarkungId(int? id)
    {
        // A null id selects the tree's first node instead of searching the table.
        if (id is int id2)
            FocusOnGemarkungId(id2);
        else
            SelectFirstNode();
    }
    private void SelectFirstNode()
    {
        gemarkungTree.SelectFirstNode();
    }
    private void FocusOnGemarkungId(int id)
    {
        // Builds a DataTable filter such as "[#Gemarkung]=17"; only the first match is focused,
        // and no match leaves the selection unchanged.
        var rows = gemarkungsController.DataTableGemarkung.Select("[#Gemarkung]=" + id);
        if (rows.Length > 0)
        {
            this.FocusOnDataRow(rows[0]);
        }
    }


    public void FocusOnDataRow(DataRow row, bool rebuildTree = false)
    {
        if (rebuildTree)
        {
            gemarkungTreeListInitializer.RefreshData();
        }
        // The tree is always selected, even for rows that are not Gemarkungen or are null.
        gemarkungTree.Select(row);

        if (row != null && gemarkungsController.IsGemarkung(row))
        {
            // Counts the rows in the default view that come before the target, giving its view
            // index; if the row is third in the view this yields 2, and if it is absent the count
            // equals the view's Count.
            var rowPos = gemarkungsController.DataTableGemarkung.DefaultView
                    .Cast<DataRowView>()
                    .TakeWhile(drv => drv.Row != row)
                    .Count();
            // A row that is not in the default view is not focused or selected in the grid here.
            // Only the tree selection above applies to it.
            if (rowPos < gemarkungsController.DataTableGemarkung.DefaultView.Count)
            {
                // Turns the view index into the grid's row handle; ClearSelection before SelectRow
                // leaves this row as the only selected one.
                var rowHandle = gridView1.GetRowHandle(rowPos);
                gridView1.FocusedRowHandle = rowHandle;
                gridView1.ClearSelection();
                gridView1.SelectRow(rowHandle);
            }
        }
    }


    protected virtual void OnCurrentLocationChanged(object sender, EventArgs e)
    {
        CurrentLocationChanged?.Invoke(sender, e);
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
            // The column initializer is not held in the components container, so it is disposed
            // here separately.
            if (autoGridColumnInitializer1 != null)
            {
                autoGridColumnInitializer1.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GemarkungsExplorer));
            splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            groupControl1 = new DevExpress.XtraEditors.GroupControl();
            gemarkungTree = new GemarkungTreeList();
            groupControl3 = new DevExpress.XtraEditors.GroupControl();
            editorWrapperControlGemarkungen = new Core.Forms.Editors.EditorWrapperControl();
            gridControl1 = new Windows.Forms.Controls.CustomGridControl();
            contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(components);
            löschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            adressenZuordnenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridColumnLand = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnBezirk = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnKreis = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnGemeinde = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnBodenrichtwert = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnSchlüssel = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnEntfernung = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnRechtswert = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumnHochwert = new DevExpress.XtraGrid.Columns.GridColumn();
            panelControl1 = new DevExpress.XtraEditors.PanelControl();
            autoGridColumnInitializer1 = new AutoGridColumnInitializer();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1.Panel1).BeginInit();
            splitContainerControl1.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1.Panel2).BeginInit();
            splitContainerControl1.Panel2.SuspendLayout();
            splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControl1).BeginInit();
            groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)groupControl3).BeginInit();
            groupControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gridControl1).BeginInit();
            contextMenuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).BeginInit();
            SuspendLayout();
            // 
            // splitContainerControl1
            // 
            resources.ApplyResources(splitContainerControl1, "splitContainerControl1");
            splitContainerControl1.Name = "splitContainerControl1";
            // 
            // splitContainerControl1.Panel1
            // 
            resources.ApplyResources(splitContainerControl1.Panel1, "splitContainerControl1.Panel1");
            splitContainerControl1.Panel1.Controls.Add(groupControl1);
            splitContainerControl1.Panel1.Controls.Add(groupControl3);
            // 
            // splitContainerControl1.Panel2
            // 
            resources.ApplyResources(splitContainerControl1.Panel2, "splitContainerControl1.Panel2");
            splitContainerControl1.Panel2.Controls.Add(gridControl1);
            splitContainerControl1.Panel2.Controls.Add(panelControl1);
            splitContainerControl1.SplitterPosition = 428;
            // 
            // groupControl1
            // 
            resources.ApplyResources(groupControl1, "groupControl1");
            groupControl1.Controls.Add(gemarkungTree);
            groupControl1.Name = "groupControl1";
            // 
            // gemarkungTree
            // 
            gemarkungTree.CurrentLocation = null;
            gemarkungTree.GemarkungController = null;
            resources.ApplyResources(gemarkungTree, "gemarkungTree");
            gemarkungTree.Name = "gemarkungTree";
            // 
            // groupControl3
            // 
            resources.ApplyResources(groupControl3, "groupControl3");
            groupControl3.Controls.Add(editorWrapperControlGemarkungen);
            groupControl3.Name = "groupControl3";
            // 
            // editorWrapperControlGemarkungen
            // 
            resources.ApplyResources(editorWrapperControlGemarkungen, "editorWrapperControlGemarkungen");
            editorWrapperControlGemarkungen.Name = "editorWrapperControlGemarkungen";
            editorWrapperControlGemarkungen.ResolveName = "GBGemarkung";
            // 
            // gridControl1
            // 
            gridControl1.ContextMenuStrip = contextMenuStrip1;
            resources.ApplyResources(gridControl1, "gridControl1");
            gridControl1.Ident = null;
            gridControl1.MainView = gridView1;
            gridControl1.Name = "gridControl1";
            gridControl1.ShowOnlyPredefinedDetails = true;
            gridControl1.ShowToolTip = true;
            gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridView1 });
            // 
            // contextMenuStrip1
            // 
            contextMenuStrip1.Items.AddRange(new ToolStripItem[] { löschenToolStripMenuItem, toolStripMenuItem1, adressenZuordnenToolStripMenuItem });
            contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(contextMenuStrip1, "contextMenuStrip1");
            // 
            // löschenToolStripMenuItem
            // 
            löschenToolStripMenuItem.Name = "löschenToolStripMenuItem";
            resources.ApplyResources(löschenToolStripMenuItem, "löschenToolStripMenuItem");
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // adressenZuordnenToolStripMenuItem
            // 
            adressenZuordnenToolStripMenuItem.Name = "adressenZuordnenToolStripMenuItem";
            resources.ApplyResources(adressenZuordnenToolStripMenuItem, "adressenZuordnenToolStripMenuItem");
            // 
            // gridView1
            // 
            gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { gridColumnLand, gridColumnBezirk, gridColumnKreis, gridColumnGemeinde, gridColumnName, gridColumnBodenrichtwert, gridColumnSchlüssel, gridColumnEntfernung, gridColumnRechtswert, gridColumnHochwert });
            gridView1.GridControl = gridControl1;
            gridView1.Name = "gridView1";
            gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            gridView1.OptionsBehavior.AllowIncrementalSearch = true;
            gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumnLand
            // 
            resources.ApplyResources(gridColumnLand, "gridColumnLand");
            gridColumnLand.FieldName = "#GemarkungsLand";
            gridColumnLand.Name = "gridColumnLand";
            gridColumnLand.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnBezirk
            // 
            resources.ApplyResources(gridColumnBezirk, "gridColumnBezirk");
            gridColumnBezirk.FieldName = "#GemarkungsBezirk";
            gridColumnBezirk.Name = "gridColumnBezirk";
            gridColumnBezirk.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnKreis
            // 
            resources.ApplyResources(gridColumnKreis, "gridColumnKreis");
            gridColumnKreis.FieldName = "#GemarkungsKreis";
            gridColumnKreis.Name = "gridColumnKreis";
            gridColumnKreis.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnGemeinde
            // 
            resources.ApplyResources(gridColumnGemeinde, "gridColumnGemeinde");
            gridColumnGemeinde.FieldName = "#GemarkungsGemeinde";
            gridColumnGemeinde.Name = "gridColumnGemeinde";
            gridColumnGemeinde.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnName
            // 
            resources.ApplyResources(gridColumnName, "gridColumnName");
            gridColumnName.FieldName = "Name";
            gridColumnName.Name = "gridColumnName";
            // 
            // gridColumnBodenrichtwert
            // 
            resources.ApplyResources(gridColumnBodenrichtwert, "gridColumnBodenrichtwert");
            gridColumnBodenrichtwert.FieldName = "Bodenrichtwert";
            gridColumnBodenrichtwert.Name = "gridColumnBodenrichtwert";
            // 
            // gridColumnSchlüssel
            // 
            resources.ApplyResources(gridColumnSchlüssel, "gridColumnSchlüssel");
            gridColumnSchlüssel.FieldName = "Schlüssel";
            gridColumnSchlüssel.Name = "gridColumnSchlüssel";
            // 
            // gridColumnEntfernung
            // 
            resources.ApplyResources(gridColumnEntfernung, "gridColumnEntfernung");
            gridColumnEntfernung.FieldName = "Entfernung";
            gridColumnEntfernung.Name = "gridColumnEntfernung";
            // 
            // gridColumnRechtswert
            // 
            resources.ApplyResources(gridColumnRechtswert, "gridColumnRechtswert");
            gridColumnRechtswert.FieldName = "Rechtswert";
            gridColumnRechtswert.Name = "gridColumnRechtswert";
            // 
            // gridColumnHochwert
            // 
            resources.ApplyResources(gridColumnHochwert, "gridColumnHochwert");
            gridColumnHochwert.FieldName = "Hochwert";
            gridColumnHochwert.Name = "gridColumnHochwert";
            // 
            // panelControl1
            // 
            resources.ApplyResources(panelControl1, "panelControl1");
            panelControl1.Name = "panelControl1";
            // 
            // autoGridColumnInitializer1
            // 
            autoGridColumnInitializer1.ColumnNamesToRemove = new string[] { "Typ", "#Gemarkung" };
            autoGridColumnInitializer1.GridControl = gridControl1;
            // 
            // GemarkungsExplorer
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitContainerControl1);
            Name = "GemarkungsExplorer";
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1.Panel1).EndInit();
            splitContainerControl1.Panel1.ResumeLayout(false);
            splitContainerControl1.Panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1.Panel2).EndInit();
            splitContainerControl1.Panel2.ResumeLayout(false);
            splitContainerControl1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainerControl1).EndInit();
            splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)groupControl1).EndInit();
            groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)groupControl3).EndInit();
            groupControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gridControl1).EndInit();
            contextMenuStrip1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)panelControl1).EndInit();
            ResumeLayout(false);
    }

    #endregion
    private System.ComponentModel.IContainer components;
    private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
    private DevExpress.XtraEditors.GroupControl groupControl1;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnLand;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnBezirk;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnKreis;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnGemeinde;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnBodenrichtwert;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnSchlüssel;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnEntfernung;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnRechtswert;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnHochwert;
    private DevExpress.XtraEditors.PanelControl panelControl1;
    private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
    private System.Windows.Forms.ToolStripMenuItem löschenToolStripMenuItem;
    private ToolStripSeparator toolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem adressenZuordnenToolStripMenuItem;
    private DevExpress.XtraEditors.GroupControl groupControl3;
    private Core.Forms.Editors.EditorWrapperControl editorWrapperControlGemarkungen;
    public AutoGridColumnInitializer autoGridColumnInitializer1;
    public Windows.Forms.Controls.CustomGridControl gridControl1;
    private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
    public GemarkungTreeList gemarkungTree;
}
