namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    partial class GBHonorartafel
    {
        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBHonorartafel));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.simpleButtonRecoverHonorartafeln = new DevExpress.XtraEditors.SimpleButton();
            this.popupContainerControlLeistungen = new DevExpress.XtraEditors.PopupContainerControl();
            this.gridControlLeistungsAuswahl = new DevExpress.XtraGrid.GridControl();
            this.leistungBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewLeistungen = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colRechnungsmodulId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colArtikelstammId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControlHonorartafel = new DevExpress.XtraGrid.GridControl();
            this.contextMenuStripHonorartafelTable = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAddColumn = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemoveColumn = new System.Windows.Forms.ToolStripMenuItem();
            this.bindingSourceHonorartafeln = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewHonorartafel = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colArtikelstammId1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGeschützt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colGuid = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colTable = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRow = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCalculator = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAnzahlHonorarzonen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemRecoverHonorartafeln = new DevExpress.XtraLayout.LayoutControlItem();
            this.panelNavigator = new System.Windows.Forms.Panel();
            this.labelControlHonorartafel = new DevExpress.XtraEditors.LabelControl();
            this.labelControlLeistung = new DevExpress.XtraEditors.LabelControl();
            this.popupContainerEditLeistung = new DevExpress.XtraEditors.PopupContainerEdit();
            this.lookUpEditHonorartafeln = new DevExpress.XtraEditors.LookUpEdit();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.autoGridColumnInitializerLeistungsAuswahl = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControlLeistungen)).BeginInit();
            this.popupContainerControlLeistungen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlLeistungsAuswahl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leistungBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewLeistungen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlHonorartafel)).BeginInit();
            this.contextMenuStripHonorartafelTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceHonorartafeln)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewHonorartafel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemRecoverHonorartafeln)).BeginInit();
            this.panelNavigator.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEditLeistung.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditHonorartafeln.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.simpleButtonRecoverHonorartafeln);
            this.layoutControl1.Controls.Add(this.popupContainerControlLeistungen);
            this.layoutControl1.Controls.Add(this.gridControlHonorartafel);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(438, 342, 250, 350);
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // simpleButtonRecoverHonorartafeln
            // 
            resources.ApplyResources(this.simpleButtonRecoverHonorartafeln, "simpleButtonRecoverHonorartafeln");
            this.simpleButtonRecoverHonorartafeln.Name = "simpleButtonRecoverHonorartafeln";
            this.simpleButtonRecoverHonorartafeln.StyleController = this.layoutControl1;
            // 
            // popupContainerControlLeistungen
            // 
            this.popupContainerControlLeistungen.Controls.Add(this.gridControlLeistungsAuswahl);
            resources.ApplyResources(this.popupContainerControlLeistungen, "popupContainerControlLeistungen");
            this.popupContainerControlLeistungen.Name = "popupContainerControlLeistungen";
            // 
            // gridControlLeistungsAuswahl
            // 
            this.gridControlLeistungsAuswahl.DataSource = this.leistungBindingSource;
            resources.ApplyResources(this.gridControlLeistungsAuswahl, "gridControlLeistungsAuswahl");
            this.gridControlLeistungsAuswahl.MainView = this.gridViewLeistungen;
            this.gridControlLeistungsAuswahl.Name = "gridControlLeistungsAuswahl";
            this.gridControlLeistungsAuswahl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewLeistungen});
            // 
            // leistungBindingSource
            // 
            this.leistungBindingSource.DataSource = typeof(VELVORA.GEObüro.Contracts.Data.ILeistung);
            // 
            // gridViewLeistungen
            // 
            this.gridViewLeistungen.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colRechnungsmodulId,
            this.colArtikelstammId});
            this.gridViewLeistungen.GridControl = this.gridControlLeistungsAuswahl;
            this.gridViewLeistungen.GroupCount = 1;
            resources.ApplyResources(this.gridViewLeistungen, "gridViewLeistungen");
            this.gridViewLeistungen.Name = "gridViewLeistungen";
            this.gridViewLeistungen.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewLeistungen.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewLeistungen.OptionsBehavior.AllowIncrementalSearch = true;
            this.gridViewLeistungen.OptionsBehavior.AutoExpandAllGroups = true;
            this.gridViewLeistungen.OptionsBehavior.AutoPopulateColumns = false;
            this.gridViewLeistungen.OptionsBehavior.Editable = false;
            this.gridViewLeistungen.OptionsBehavior.ReadOnly = true;
            this.gridViewLeistungen.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewLeistungen.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewLeistungen.OptionsSelection.MultiSelect = true;
            this.gridViewLeistungen.OptionsView.ShowGroupPanel = false;
            this.gridViewLeistungen.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colRechnungsmodulId, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colRechnungsmodulId
            // 
            resources.ApplyResources(this.colRechnungsmodulId, "colRechnungsmodulId");
            this.colRechnungsmodulId.FieldName = "RechnungsmodulId";
            this.colRechnungsmodulId.Name = "colRechnungsmodulId";
            // 
            // colArtikelstammId
            // 
            resources.ApplyResources(this.colArtikelstammId, "colArtikelstammId");
            this.colArtikelstammId.FieldName = "ArtikelstammId";
            this.colArtikelstammId.Name = "colArtikelstammId";
            // 
            // gridControlHonorartafel
            // 
            this.gridControlHonorartafel.ContextMenuStrip = this.contextMenuStripHonorartafelTable;
            this.gridControlHonorartafel.Cursor = System.Windows.Forms.Cursors.Default;
            this.gridControlHonorartafel.DataSource = this.bindingSourceHonorartafeln;
            resources.ApplyResources(this.gridControlHonorartafel, "gridControlHonorartafel");
            this.gridControlHonorartafel.MainView = this.gridViewHonorartafel;
            this.gridControlHonorartafel.Name = "gridControlHonorartafel";
            this.gridControlHonorartafel.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewHonorartafel});
            // 
            // contextMenuStripHonorartafelTable
            // 
            this.contextMenuStripHonorartafelTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddColumn,
            this.toolStripMenuItemRemoveColumn});
            this.contextMenuStripHonorartafelTable.Name = "contextMenuStripHonorartafelTable";
            resources.ApplyResources(this.contextMenuStripHonorartafelTable, "contextMenuStripHonorartafelTable");
            // 
            // toolStripMenuItemAddColumn
            // 
            this.toolStripMenuItemAddColumn.Image = global::VELVORA.Ressource.Icons16.Plus_16x16;
            this.toolStripMenuItemAddColumn.Name = "toolStripMenuItemAddColumn";
            resources.ApplyResources(this.toolStripMenuItemAddColumn, "toolStripMenuItemAddColumn");
            // 
            // toolStripMenuItemRemoveColumn
            // 
            this.toolStripMenuItemRemoveColumn.Image = global::VELVORA.Ressource.Icons16.Minus_16x16;
            this.toolStripMenuItemRemoveColumn.Name = "toolStripMenuItemRemoveColumn";
            resources.ApplyResources(this.toolStripMenuItemRemoveColumn, "toolStripMenuItemRemoveColumn");
            // 
            // bindingSourceHonorartafeln
            // 
            this.bindingSourceHonorartafeln.DataSource = typeof(VELVORA.GEObüro.HOAI.Honorartafeln.Data.IHonorartafel);
            // 
            // gridViewHonorartafel
            // 
            this.gridViewHonorartafel.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colArtikelstammId1,
            this.colGeschützt,
            this.colGuid,
            this.colName,
            this.colTable,
            this.colRow,
            this.colCalculator,
            this.colAnzahlHonorarzonen});
            this.gridViewHonorartafel.GridControl = this.gridControlHonorartafel;
            this.gridViewHonorartafel.Name = "gridViewHonorartafel";
            this.gridViewHonorartafel.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewHonorartafel.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewHonorartafel.OptionsNavigation.AutoFocusNewRow = true;
            this.gridViewHonorartafel.OptionsPrint.AutoWidth = false;
            this.gridViewHonorartafel.OptionsSelection.MultiSelect = true;
            this.gridViewHonorartafel.OptionsView.ColumnAutoWidth = false;
            this.gridViewHonorartafel.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            // 
            // colArtikelstammId1
            // 
            this.colArtikelstammId1.FieldName = "ArtikelstammId";
            this.colArtikelstammId1.Name = "colArtikelstammId1";
            resources.ApplyResources(this.colArtikelstammId1, "colArtikelstammId1");
            // 
            // colGeschützt
            // 
            this.colGeschützt.FieldName = "Geschützt";
            this.colGeschützt.Name = "colGeschützt";
            resources.ApplyResources(this.colGeschützt, "colGeschützt");
            // 
            // colGuid
            // 
            this.colGuid.FieldName = "Guid";
            this.colGuid.Name = "colGuid";
            resources.ApplyResources(this.colGuid, "colGuid");
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            resources.ApplyResources(this.colName, "colName");
            // 
            // colTable
            // 
            this.colTable.FieldName = "Table";
            this.colTable.Name = "colTable";
            this.colTable.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.colTable, "colTable");
            // 
            // colRow
            // 
            this.colRow.FieldName = "Row";
            this.colRow.Name = "colRow";
            this.colRow.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.colRow, "colRow");
            // 
            // colCalculator
            // 
            this.colCalculator.FieldName = "Calculator";
            this.colCalculator.Name = "colCalculator";
            this.colCalculator.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.colCalculator, "colCalculator");
            // 
            // colAnzahlHonorarzonen
            // 
            this.colAnzahlHonorarzonen.FieldName = "AnzahlHonorarzonen";
            this.colAnzahlHonorarzonen.Name = "colAnzahlHonorarzonen";
            this.colAnzahlHonorarzonen.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.colAnzahlHonorarzonen, "colAnzahlHonorarzonen");
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItemRecoverHonorartafeln});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(636, 602);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridControlHonorartafel;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(616, 556);
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Right;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextToControlDistance = 0;
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItemRecoverHonorartafeln
            // 
            this.layoutControlItemRecoverHonorartafeln.Control = this.simpleButtonRecoverHonorartafeln;
            resources.ApplyResources(this.layoutControlItemRecoverHonorartafeln, "layoutControlItemRecoverHonorartafeln");
            this.layoutControlItemRecoverHonorartafeln.Location = new System.Drawing.Point(0, 556);
            this.layoutControlItemRecoverHonorartafeln.MaxSize = new System.Drawing.Size(166, 26);
            this.layoutControlItemRecoverHonorartafeln.MinSize = new System.Drawing.Size(166, 26);
            this.layoutControlItemRecoverHonorartafeln.Name = "layoutControlItemRecoverHonorartafeln";
            this.layoutControlItemRecoverHonorartafeln.Size = new System.Drawing.Size(616, 26);
            this.layoutControlItemRecoverHonorartafeln.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemRecoverHonorartafeln.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemRecoverHonorartafeln.TextToControlDistance = 0;
            this.layoutControlItemRecoverHonorartafeln.TextVisible = false;
            // 
            // panelNavigator
            // 
            this.panelNavigator.Controls.Add(this.labelControlHonorartafel);
            this.panelNavigator.Controls.Add(this.labelControlLeistung);
            this.panelNavigator.Controls.Add(this.popupContainerEditLeistung);
            this.panelNavigator.Controls.Add(this.lookUpEditHonorartafeln);
            resources.ApplyResources(this.panelNavigator, "panelNavigator");
            this.panelNavigator.Name = "panelNavigator";
            // 
            // labelControlHonorartafel
            // 
            resources.ApplyResources(this.labelControlHonorartafel, "labelControlHonorartafel");
            this.labelControlHonorartafel.Name = "labelControlHonorartafel";
            // 
            // labelControlLeistung
            // 
            resources.ApplyResources(this.labelControlLeistung, "labelControlLeistung");
            this.labelControlLeistung.Name = "labelControlLeistung";
            // 
            // popupContainerEditLeistung
            // 
            resources.ApplyResources(this.popupContainerEditLeistung, "popupContainerEditLeistung");
            this.popupContainerEditLeistung.Name = "popupContainerEditLeistung";
            this.popupContainerEditLeistung.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("popupContainerEditLeistung.Properties.Buttons"))))});
            this.popupContainerEditLeistung.Properties.PopupControl = this.popupContainerControlLeistungen;
            // 
            // lookUpEditHonorartafeln
            // 
            resources.ApplyResources(this.lookUpEditHonorartafeln, "lookUpEditHonorartafeln");
            this.lookUpEditHonorartafeln.Name = "lookUpEditHonorartafeln";
            this.lookUpEditHonorartafeln.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("lookUpEditHonorartafeln.Properties.Buttons"))))});
            // 
            // dockManager1
            // 
            this.dockManager1.Form = this;
            this.dockManager1.TopZIndexControls.AddRange(new string[] { "DevExpress.XtraBars.BarDockControl", "DevExpress.XtraBars.StandaloneBarDockControl", "System.Windows.Forms.StatusBar", "System.Windows.Forms.MenuStrip", "System.Windows.Forms.StatusStrip", "DevExpress.XtraBars.Ribbon.RibbonStatusBar", "DevExpress.XtraBars.Ribbon.RibbonControl" });
            // 
            // autoGridColumnInitializerLeistungsAuswahl
            // 
            this.autoGridColumnInitializerLeistungsAuswahl.GridControl = this.gridControlLeistungsAuswahl;
            // 
            // GBHonorartafel
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.panelNavigator);
            this.Name = "GBHonorartafel";
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControlLeistungen)).EndInit();
            this.popupContainerControlLeistungen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlLeistungsAuswahl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leistungBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewLeistungen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlHonorartafel)).EndInit();
            this.contextMenuStripHonorartafelTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceHonorartafeln)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewHonorartafel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemRecoverHonorartafeln)).EndInit();
            this.panelNavigator.ResumeLayout(false);
            this.panelNavigator.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEditLeistung.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lookUpEditHonorartafeln.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.LookUpEdit lookUpEditHonorartafeln;
        private DevExpress.XtraGrid.GridControl gridControlHonorartafel;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewHonorartafel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private System.Windows.Forms.BindingSource leistungBindingSource;
        private VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer autoGridColumnInitializerLeistungsAuswahl;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripHonorartafelTable;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddColumn;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRemoveColumn;
        private System.Windows.Forms.BindingSource bindingSourceHonorartafeln;
        private System.Windows.Forms.Panel panelNavigator;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEditLeistung;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControlLeistungen;
        private DevExpress.XtraGrid.GridControl gridControlLeistungsAuswahl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewLeistungen;
        private DevExpress.XtraGrid.Columns.GridColumn colRechnungsmodulId;
        private DevExpress.XtraGrid.Columns.GridColumn colArtikelstammId;
        private DevExpress.XtraEditors.LabelControl labelControlHonorartafel;
        private DevExpress.XtraEditors.LabelControl labelControlLeistung;
        private DevExpress.XtraGrid.Columns.GridColumn colArtikelstammId1;
        private DevExpress.XtraGrid.Columns.GridColumn colGeschützt;
        private DevExpress.XtraGrid.Columns.GridColumn colGuid;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colTable;
        private DevExpress.XtraGrid.Columns.GridColumn colRow;
        private DevExpress.XtraGrid.Columns.GridColumn colCalculator;
        private DevExpress.XtraGrid.Columns.GridColumn colAnzahlHonorarzonen;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRecoverHonorartafeln;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemRecoverHonorartafeln;
    }
}
