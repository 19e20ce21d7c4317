namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    partial class GBBenutzereinstellungenControl
    {
        #region private fields
        private System.ComponentModel.IContainer components = null;
        private VELVORA.Core.Forms.Controls.GBButton btnZurück;
        private VELVORA.Core.Forms.Controls.GBButton btnStandard;
        private VELVORA.Core.Forms.Controls.GBCheckBox chkAlle;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer autoGridColumnInitializer1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBenutzer;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAutoSave;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemGridControl;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemSpeichern;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemLöschen;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAlleBenutzerAnzeigen;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private VELVORA.Core.Forms.Controls.GBButton gbButtonExport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemExport;
        private VELVORA.Core.Forms.Controls.GBButton gbButtonImport;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemImport;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAbteilung;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnMitarbeitergruppe;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFirma;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNiederlassung;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnRechtegruppe;
        private System.Windows.Forms.ContextMenuStrip contextMenu;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItem_RevertSettings;
        private System.Windows.Forms.ToolStripMenuItem contextMenuItem_SaveOfficeDefault;
        #endregion

        #region detail columns
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDetailName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDetailsIdentifier;
        #endregion

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBBenutzereinstellungenControl));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnDetailName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDetailsIdentifier = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBenutzer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAutoSave = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAbteilung = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnMitarbeitergruppe = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFirma = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnNiederlassung = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnRechtegruppe = new DevExpress.XtraGrid.Columns.GridColumn();
            this.chkAlle = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.gbButtonImport = new VELVORA.Core.Forms.Controls.GBButton();
            this.gbButtonExport = new VELVORA.Core.Forms.Controls.GBButton();
            this.btnZurück = new VELVORA.Core.Forms.Controls.GBButton();
            this.btnStandard = new VELVORA.Core.Forms.Controls.GBButton();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemGridControl = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemSpeichern = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemAlleBenutzerAnzeigen = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.layoutControlItemLöschen = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemExport = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemImport = new DevExpress.XtraLayout.LayoutControlItem();
            this.autoGridColumnInitializer1 = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuItem_RevertSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuItem_SaveOfficeDefault = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAlle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSpeichern)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAlleBenutzerAnzeigen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLöschen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemExport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemImport)).BeginInit();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnDetailName,
            this.gridColumnDetailsIdentifier});
            this.gridView2.GridControl = this.gridControl1;
            this.gridView2.Name = "gridView2";
            this.gridView2.OptionsBehavior.ReadOnly = true;
            this.gridView2.OptionsPrint.AutoWidth = false;
            this.gridView2.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumnDetailName
            // 
            resources.ApplyResources(this.gridColumnDetailName, "gridColumnDetailName");
            this.gridColumnDetailName.FieldName = "Name";
            this.gridColumnDetailName.MinWidth = 30;
            this.gridColumnDetailName.Name = "gridColumnDetailName";
            // 
            // gridColumnDetailsIdentifier
            // 
            resources.ApplyResources(this.gridColumnDetailsIdentifier, "gridColumnDetailsIdentifier");
            this.gridColumnDetailsIdentifier.FieldName = "Identifier";
            this.gridColumnDetailsIdentifier.MinWidth = 30;
            this.gridColumnDetailsIdentifier.Name = "gridColumnDetailsIdentifier";
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.ContextMenuStrip = this.contextMenu;
            gridLevelNode1.LevelTemplate = this.gridView2;
            gridLevelNode1.RelationName = "Details";
            this.gridControl1.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.gridView2});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnName,
            this.gridColumnBenutzer,
            this.gridColumnAutoSave,
            this.gridColumnAbteilung,
            this.gridColumnMitarbeitergruppe,
            this.gridColumnFirma,
            this.gridColumnNiederlassung,
            this.gridColumnRechtegruppe});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridView1.OptionsBehavior.ReadOnly = true;
            this.gridView1.OptionsDetail.ShowDetailTabs = false;
            this.gridView1.OptionsPrint.AutoWidth = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            // 
            // gridColumnName
            // 
            resources.ApplyResources(this.gridColumnName, "gridColumnName");
            this.gridColumnName.FieldName = "Name";
            this.gridColumnName.Name = "gridColumnName";
            // 
            // gridColumnBenutzer
            // 
            resources.ApplyResources(this.gridColumnBenutzer, "gridColumnBenutzer");
            this.gridColumnBenutzer.FieldName = "#Benutzer";
            this.gridColumnBenutzer.Name = "gridColumnBenutzer";
            // 
            // gridColumnAutoSave
            // 
            resources.ApplyResources(this.gridColumnAutoSave, "gridColumnAutoSave");
            this.gridColumnAutoSave.FieldName = "AutoSave";
            this.gridColumnAutoSave.Name = "gridColumnAutoSave";
            // 
            // gridColumnAbteilung
            // 
            resources.ApplyResources(this.gridColumnAbteilung, "gridColumnAbteilung");
            this.gridColumnAbteilung.FieldName = "#Abteilung";
            this.gridColumnAbteilung.Name = "gridColumnAbteilung";
            // 
            // gridColumnMitarbeitergruppe
            // 
            resources.ApplyResources(this.gridColumnMitarbeitergruppe, "gridColumnMitarbeitergruppe");
            this.gridColumnMitarbeitergruppe.FieldName = "#Mitarbeitergruppe";
            this.gridColumnMitarbeitergruppe.Name = "gridColumnMitarbeitergruppe";
            // 
            // gridColumnFirma
            // 
            resources.ApplyResources(this.gridColumnFirma, "gridColumnFirma");
            this.gridColumnFirma.FieldName = "#Firma";
            this.gridColumnFirma.Name = "gridColumnFirma";
            // 
            // gridColumnNiederlassung
            // 
            resources.ApplyResources(this.gridColumnNiederlassung, "gridColumnNiederlassung");
            this.gridColumnNiederlassung.FieldName = "#Adresse#Niederlassung";
            this.gridColumnNiederlassung.Name = "gridColumnNiederlassung";
            // 
            // gridColumnRechtegruppe
            // 
            resources.ApplyResources(this.gridColumnRechtegruppe, "gridColumnRechtegruppe");
            this.gridColumnRechtegruppe.FieldName = "#Rechtegruppe";
            this.gridColumnRechtegruppe.Name = "gridColumnRechtegruppe";
            // 
            // chkAlle
            // 
            this.chkAlle.Checked = false;
            resources.ApplyResources(this.chkAlle, "chkAlle");
            this.chkAlle.Name = "chkAlle";
            this.chkAlle.Properties.Caption = resources.GetString("chkAlle.Properties.Caption");
            this.chkAlle.StyleController = this.layoutControl1;
            this.chkAlle.ThreeState = false;
            this.chkAlle.UseVisualStyleBackColor = false;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.chkAlle);
            this.layoutControl1.Controls.Add(this.gbButtonImport);
            this.layoutControl1.Controls.Add(this.gbButtonExport);
            this.layoutControl1.Controls.Add(this.btnZurück);
            this.layoutControl1.Controls.Add(this.btnStandard);
            this.layoutControl1.Controls.Add(this.gridControl1);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(964, -1531, 975, 600);
            this.layoutControl1.Root = this.Root;
            // 
            // gbButtonImport
            // 
            resources.ApplyResources(this.gbButtonImport, "gbButtonImport");
            this.gbButtonImport.Appearance.Options.UseTextOptions = true;
            this.gbButtonImport.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gbButtonImport.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gbButtonImport.Name = "gbButtonImport";
            this.gbButtonImport.StyleController = this.layoutControl1;
            this.gbButtonImport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.gbButtonImport.UseVisualStyleBackColor = false;
            // 
            // gbButtonExport
            // 
            resources.ApplyResources(this.gbButtonExport, "gbButtonExport");
            this.gbButtonExport.Appearance.Options.UseTextOptions = true;
            this.gbButtonExport.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.gbButtonExport.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gbButtonExport.Name = "gbButtonExport";
            this.gbButtonExport.StyleController = this.layoutControl1;
            this.gbButtonExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.gbButtonExport.UseVisualStyleBackColor = false;
            // 
            // btnZurück
            // 
            resources.ApplyResources(this.btnZurück, "btnZurück");
            this.btnZurück.Appearance.Options.UseTextOptions = true;
            this.btnZurück.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.btnZurück.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnZurück.Name = "btnZurück";
            this.btnZurück.StyleController = this.layoutControl1;
            this.btnZurück.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnZurück.UseVisualStyleBackColor = false;
            // 
            // btnStandard
            // 
            resources.ApplyResources(this.btnStandard, "btnStandard");
            this.btnStandard.Appearance.Options.UseTextOptions = true;
            this.btnStandard.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.btnStandard.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.btnStandard.Name = "btnStandard";
            this.btnStandard.StyleController = this.layoutControl1;
            this.btnStandard.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnStandard.UseVisualStyleBackColor = false;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemGridControl,
            this.layoutControlItemSpeichern,
            this.layoutControlItemAlleBenutzerAnzeigen,
            this.splitterItem1,
            this.layoutControlItemLöschen,
            this.layoutControlItemExport,
            this.layoutControlItemImport});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(1339, 1026);
            this.Root.TextVisible = false;
            // 
            // layoutControlItemGridControl
            // 
            this.layoutControlItemGridControl.Control = this.gridControl1;
            resources.ApplyResources(this.layoutControlItemGridControl, "layoutControlItemGridControl");
            this.layoutControlItemGridControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemGridControl.Name = "layoutControlItemGridControl";
            this.layoutControlItemGridControl.Size = new System.Drawing.Size(1309, 970);
            this.layoutControlItemGridControl.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemGridControl.TextVisible = false;
            // 
            // layoutControlItemSpeichern
            // 
            this.layoutControlItemSpeichern.Control = this.btnStandard;
            resources.ApplyResources(this.layoutControlItemSpeichern, "layoutControlItemSpeichern");
            this.layoutControlItemSpeichern.Location = new System.Drawing.Point(0, 970);
            this.layoutControlItemSpeichern.MaxSize = new System.Drawing.Size(239, 36);
            this.layoutControlItemSpeichern.MinSize = new System.Drawing.Size(239, 36);
            this.layoutControlItemSpeichern.Name = "layoutControlItemSpeichern";
            this.layoutControlItemSpeichern.Size = new System.Drawing.Size(239, 36);
            this.layoutControlItemSpeichern.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemSpeichern.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemSpeichern.TextVisible = false;
            // 
            // layoutControlItemAlleBenutzerAnzeigen
            // 
            this.layoutControlItemAlleBenutzerAnzeigen.Control = this.chkAlle;
            resources.ApplyResources(this.layoutControlItemAlleBenutzerAnzeigen, "layoutControlItemAlleBenutzerAnzeigen");
            this.layoutControlItemAlleBenutzerAnzeigen.Location = new System.Drawing.Point(784, 970);
            this.layoutControlItemAlleBenutzerAnzeigen.Name = "layoutControlItemAlleBenutzerAnzeigen";
            this.layoutControlItemAlleBenutzerAnzeigen.Size = new System.Drawing.Size(535, 36);
            this.layoutControlItemAlleBenutzerAnzeigen.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemAlleBenutzerAnzeigen.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new System.Drawing.Point(1309, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(10, 970);
            // 
            // layoutControlItemLöschen
            // 
            this.layoutControlItemLöschen.Control = this.btnZurück;
            resources.ApplyResources(this.layoutControlItemLöschen, "layoutControlItemLöschen");
            this.layoutControlItemLöschen.Location = new System.Drawing.Point(239, 970);
            this.layoutControlItemLöschen.MaxSize = new System.Drawing.Size(198, 36);
            this.layoutControlItemLöschen.MinSize = new System.Drawing.Size(198, 36);
            this.layoutControlItemLöschen.Name = "layoutControlItemLöschen";
            this.layoutControlItemLöschen.Size = new System.Drawing.Size(198, 36);
            this.layoutControlItemLöschen.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemLöschen.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemLöschen.TextVisible = false;
            // 
            // layoutControlItemExport
            // 
            this.layoutControlItemExport.Control = this.gbButtonExport;
            this.layoutControlItemExport.Location = new System.Drawing.Point(437, 970);
            this.layoutControlItemExport.MaxSize = new System.Drawing.Size(181, 36);
            this.layoutControlItemExport.MinSize = new System.Drawing.Size(181, 36);
            this.layoutControlItemExport.Name = "layoutControlItemExport";
            this.layoutControlItemExport.Size = new System.Drawing.Size(181, 36);
            this.layoutControlItemExport.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemExport.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemExport.TextVisible = false;
            // 
            // layoutControlItemImport
            // 
            this.layoutControlItemImport.Control = this.gbButtonImport;
            this.layoutControlItemImport.Location = new System.Drawing.Point(618, 970);
            this.layoutControlItemImport.MaxSize = new System.Drawing.Size(166, 36);
            this.layoutControlItemImport.MinSize = new System.Drawing.Size(166, 36);
            this.layoutControlItemImport.Name = "layoutControlItemImport";
            this.layoutControlItemImport.Size = new System.Drawing.Size(166, 36);
            this.layoutControlItemImport.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemImport.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemImport.TextVisible = false;
            // 
            // autoGridColumnInitializer1
            // 
            this.autoGridColumnInitializer1.ColumnNamesToRemove = new string[] {
            "Data"};
            this.autoGridColumnInitializer1.GridControl = this.gridControl1;
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextMenuItem_RevertSettings,
            this.contextMenuItem_SaveOfficeDefault});
            this.contextMenu.Name = "contextMenu";
            resources.ApplyResources(this.contextMenu, "contextMenu");
            // 
            // contextMenuItem_RevertSettings
            // 
            this.contextMenuItem_RevertSettings.Name = "contextMenuItem_RevertSettings";
            resources.ApplyResources(this.contextMenuItem_RevertSettings, "contextMenuItem_RevertSettings");
            // 
            // contextMenuItem_SaveOfficeDefault
            // 
            this.contextMenuItem_SaveOfficeDefault.Name = "contextMenuItem_SaveOfficeDefault";
            resources.ApplyResources(this.contextMenuItem_SaveOfficeDefault, "contextMenuItem_SaveOfficeDefault");
            // 
            // GBBenutzereinstellungenControl
            // 
            this.Controls.Add(this.layoutControl1);
            this.Name = "GBBenutzereinstellungenControl";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkAlle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemSpeichern)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAlleBenutzerAnzeigen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLöschen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemExport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemImport)).EndInit();
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
