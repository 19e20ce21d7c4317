namespace VELVORA.GEObüro.Windows.Forms.Controls
{
  partial class GBArtikelstamm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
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
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBArtikelstamm));
      this.repositoryItemComboBox2 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this.iArtikelBindingSource = new System.Windows.Forms.BindingSource(this.components);
      this.contextMenuStripModule = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.NeuToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.UmbenennenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ImportierenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ExportierenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.LöschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.suchenUndErsetzenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.dockManagerArtikel = new DevExpress.XtraBars.Docking.DockManager(this.components);
      this.autoGridColumnInitializer1 = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
      this.layoutControlArtikel = new DevExpress.XtraLayout.LayoutControl();
      this.treeList1 = new DevExpress.XtraTreeList.TreeList();
      this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.treeListColumnKonto = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.treeListColumnBuchungsart = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.treeListColumnAusblenden = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.treeListColumnKurzname = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.treeListColumnAbschlagskonto = new DevExpress.XtraTreeList.Columns.TreeListColumn();
      this.repositoryItemComboBox1 = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
      this.abrechnungsartHtmlEditControl1 = new VELVORA.GEObüro.Abrechnungsmodule.Base.AbrechnungsartHtmlEditControl();
      this.gridControl1 = new DevExpress.XtraGrid.GridControl();
      this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colRechnungsmodul = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colIcon = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryItemPictureEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
      this.colFarbe = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryItemColorEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
      this.colParagraph = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colKurzname = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colErlöskontoId = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colUmsatzsteuer = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colEinkaufspreis = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colEinzelpreis = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colEinheit = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colAktualisieren = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridColumnERechnungEinheit = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryItemColorEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemColorEdit();
      this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
      this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlGroupModule = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
      this.layoutControlGroupArtikel = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
      this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
      this.layoutControlGroupHtmlDesigner = new DevExpress.XtraLayout.LayoutControlGroup();
      this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
      this.splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
      this.contextMenuStripBackground = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.NeuesLvToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.NeueArtikelgruppeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ImportiereRechnungsmodulToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.iArtikelBindingSource)).BeginInit();
      this.contextMenuStripModule.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dockManagerArtikel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlArtikel)).BeginInit();
      this.layoutControlArtikel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupModule)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupArtikel)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupHtmlDesigner)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
      this.contextMenuStripBackground.SuspendLayout();
      this.SuspendLayout();
      // 
      // repositoryItemComboBox2
      // 
      resources.ApplyResources(this.repositoryItemComboBox2, "repositoryItemComboBox2");
      this.repositoryItemComboBox2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox2.Buttons"))))});
      this.repositoryItemComboBox2.Name = "repositoryItemComboBox2";
      this.repositoryItemComboBox2.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      // 
      // iArtikelBindingSource
      // 
      this.iArtikelBindingSource.AllowNew = true;
      this.iArtikelBindingSource.DataSource = typeof(VELVORA.GEObüro.Artikelstamm.Models.IArtikel);
      // 
      // contextMenuStripModule
      // 
      this.contextMenuStripModule.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NeuToolStripMenuItem,
            this.UmbenennenToolStripMenuItem,
            this.ImportierenToolStripMenuItem,
            this.ExportierenToolStripMenuItem,
            this.LöschenToolStripMenuItem,
            this.suchenUndErsetzenToolStripMenuItem});
      this.contextMenuStripModule.Name = "contextMenuStripLV";
      resources.ApplyResources(this.contextMenuStripModule, "contextMenuStripModule");
      // 
      // NeuToolStripMenuItem
      // 
      resources.ApplyResources(this.NeuToolStripMenuItem, "NeuToolStripMenuItem");
      this.NeuToolStripMenuItem.Name = "NeuToolStripMenuItem";
      // 
      // UmbenennenToolStripMenuItem
      // 
      resources.ApplyResources(this.UmbenennenToolStripMenuItem, "UmbenennenToolStripMenuItem");
      this.UmbenennenToolStripMenuItem.Name = "UmbenennenToolStripMenuItem";
      // 
      // ImportierenToolStripMenuItem
      // 
      resources.ApplyResources(this.ImportierenToolStripMenuItem, "ImportierenToolStripMenuItem");
      this.ImportierenToolStripMenuItem.Name = "ImportierenToolStripMenuItem";
      // 
      // ExportierenToolStripMenuItem
      // 
      resources.ApplyResources(this.ExportierenToolStripMenuItem, "ExportierenToolStripMenuItem");
      this.ExportierenToolStripMenuItem.Name = "ExportierenToolStripMenuItem";
      // 
      // LöschenToolStripMenuItem
      // 
      resources.ApplyResources(this.LöschenToolStripMenuItem, "LöschenToolStripMenuItem");
      this.LöschenToolStripMenuItem.Name = "LöschenToolStripMenuItem";
      // 
      // suchenUndErsetzenToolStripMenuItem
      // 
      resources.ApplyResources(this.suchenUndErsetzenToolStripMenuItem, "suchenUndErsetzenToolStripMenuItem");
      this.suchenUndErsetzenToolStripMenuItem.Name = "suchenUndErsetzenToolStripMenuItem";
      // 
      // dockManagerArtikel
      // 
      this.dockManagerArtikel.Form = this;
      this.dockManagerArtikel.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "System.Windows.Forms.MenuStrip",
            "System.Windows.Forms.StatusStrip",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
      // 
      // layoutControlArtikel
      // 
      this.layoutControlArtikel.AllowCustomization = false;
      this.layoutControlArtikel.Controls.Add(this.treeList1);
      this.layoutControlArtikel.Controls.Add(this.abrechnungsartHtmlEditControl1);
      this.layoutControlArtikel.Controls.Add(this.gridControl1);
      resources.ApplyResources(this.layoutControlArtikel, "layoutControlArtikel");
      this.layoutControlArtikel.Name = "layoutControlArtikel";
      this.layoutControlArtikel.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(2167, 648, 250, 350);
      this.layoutControlArtikel.Root = this.layoutControlGroup2;
      // 
      // treeList1
      // 
      this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumnName,
            this.treeListColumnKonto,
            this.treeListColumnBuchungsart,
            this.treeListColumnAusblenden,
            this.treeListColumnKurzname,
            this.treeListColumnAbschlagskonto});
      this.treeList1.Cursor = System.Windows.Forms.Cursors.Default;
      resources.ApplyResources(this.treeList1, "treeList1");
      this.treeList1.Name = "treeList1";
      this.treeList1.OptionsView.AutoWidth = false;
      this.treeList1.OptionsView.BestFitNodes = DevExpress.XtraTreeList.TreeListBestFitNodes.All;
      this.treeList1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.repositoryItemComboBox1});
      // 
      // treeListColumnName
      // 
      this.treeListColumnName.FieldName = "Name";
      this.treeListColumnName.Name = "treeListColumnName";
      this.treeListColumnName.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
      resources.ApplyResources(this.treeListColumnName, "treeListColumnName");
      // 
      // treeListColumnKonto
      // 
      resources.ApplyResources(this.treeListColumnKonto, "treeListColumnKonto");
      this.treeListColumnKonto.ColumnEdit = this.repositoryItemComboBox2;
      this.treeListColumnKonto.FieldName = "Konto";
      this.treeListColumnKonto.Name = "treeListColumnKonto";
      // 
      // treeListColumnBuchungsart
      // 
      resources.ApplyResources(this.treeListColumnBuchungsart, "treeListColumnBuchungsart");
      this.treeListColumnBuchungsart.ColumnEdit = this.repositoryItemComboBox2;
      this.treeListColumnBuchungsart.FieldName = "Buchungsart";
      this.treeListColumnBuchungsart.Name = "treeListColumnBuchungsart";
      // 
      // treeListColumnAusblenden
      // 
      resources.ApplyResources(this.treeListColumnAusblenden, "treeListColumnAusblenden");
      this.treeListColumnAusblenden.FieldName = "Ausblenden";
      this.treeListColumnAusblenden.Name = "treeListColumnAusblenden";
      this.treeListColumnAusblenden.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.Boolean;
      // 
      // treeListColumnKurzname
      // 
      resources.ApplyResources(this.treeListColumnKurzname, "treeListColumnKurzname");
      this.treeListColumnKurzname.FieldName = "Kurzname";
      this.treeListColumnKurzname.Name = "treeListColumnKurzname";
      this.treeListColumnKurzname.UnboundType = DevExpress.XtraTreeList.Data.UnboundColumnType.String;
      // 
      // treeListColumnAbschlagskonto
      // 
      resources.ApplyResources(this.treeListColumnAbschlagskonto, "treeListColumnAbschlagskonto");
      this.treeListColumnAbschlagskonto.ColumnEdit = this.repositoryItemComboBox1;
      this.treeListColumnAbschlagskonto.FieldName = "Abschlagskonto";
      this.treeListColumnAbschlagskonto.Name = "treeListColumnAbschlagskonto";
      // 
      // repositoryItemComboBox1
      // 
      resources.ApplyResources(this.repositoryItemComboBox1, "repositoryItemComboBox1");
      this.repositoryItemComboBox1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemComboBox1.Buttons"))))});
      this.repositoryItemComboBox1.Name = "repositoryItemComboBox1";
      this.repositoryItemComboBox1.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      // 
      // repositoryItemCheckEdit1
      // 
      resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
      this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
      this.repositoryItemCheckEdit1.NullStyle = DevExpress.XtraEditors.Controls.StyleIndeterminate.Unchecked;
      // 
      // abrechnungsartHtmlEditControl1
      // 
      this.abrechnungsartHtmlEditControl1.ActiveView = VELVORA.Core.Forms.Html.HtmlEditControl.ViewType.Code;
      this.abrechnungsartHtmlEditControl1.EditMode = false;
      resources.ApplyResources(this.abrechnungsartHtmlEditControl1, "abrechnungsartHtmlEditControl1");
      this.abrechnungsartHtmlEditControl1.Name = "abrechnungsartHtmlEditControl1";
      this.abrechnungsartHtmlEditControl1.ShowTextbausteinContextMenuItem = false;
      // 
      // gridControl1
      // 
      this.gridControl1.Cursor = System.Windows.Forms.Cursors.Default;
      this.gridControl1.DataSource = this.iArtikelBindingSource;
      resources.ApplyResources(this.gridControl1, "gridControl1");
      this.gridControl1.MainView = this.gridView1;
      this.gridControl1.Name = "gridControl1";
      this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemColorEdit1,
            this.repositoryItemPictureEdit1,
            this.repositoryItemColorEdit2,
            this.repositoryItemPictureEdit2});
      this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
      // 
      // gridView1
      // 
      this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colRechnungsmodul,
            this.colIcon,
            this.colFarbe,
            this.colParagraph,
            this.colKurzname,
            this.colName,
            this.colErlöskontoId,
            this.colUmsatzsteuer,
            this.colEinkaufspreis,
            this.colEinzelpreis,
            this.colEinheit,
            this.gridColumnERechnungEinheit,
            this.colAktualisieren});
      this.gridView1.GridControl = this.gridControl1;
      this.gridView1.Name = "gridView1";
      this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
      this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
      this.gridView1.OptionsBehavior.AutoPopulateColumns = false;
      this.gridView1.OptionsNavigation.AutoFocusNewRow = true;
      this.gridView1.OptionsSelection.MultiSelect = true;
      this.gridView1.OptionsView.ColumnAutoWidth = false;
      // 
      // colRechnungsmodul
      // 
      resources.ApplyResources(this.colRechnungsmodul, "colRechnungsmodul");
      this.colRechnungsmodul.FieldName = "RechnungsmodulId";
      this.colRechnungsmodul.Name = "colRechnungsmodul";
      this.colRechnungsmodul.OptionsColumn.AllowEdit = false;
      this.colRechnungsmodul.OptionsColumn.ReadOnly = true;
      // 
      // colIcon
      // 
      this.colIcon.ColumnEdit = this.repositoryItemPictureEdit2;
      this.colIcon.FieldName = "Icon";
      this.colIcon.Name = "colIcon";
      resources.ApplyResources(this.colIcon, "colIcon");
      // 
      // repositoryItemPictureEdit2
      // 
      this.repositoryItemPictureEdit2.Name = "repositoryItemPictureEdit2";
      // 
      // colFarbe
      // 
      this.colFarbe.ColumnEdit = this.repositoryItemColorEdit2;
      this.colFarbe.FieldName = "Farbe";
      this.colFarbe.Name = "colFarbe";
      resources.ApplyResources(this.colFarbe, "colFarbe");
      // 
      // repositoryItemColorEdit2
      // 
      resources.ApplyResources(this.repositoryItemColorEdit2, "repositoryItemColorEdit2");
      this.repositoryItemColorEdit2.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemColorEdit2.Buttons"))))});
      this.repositoryItemColorEdit2.Name = "repositoryItemColorEdit2";
      this.repositoryItemColorEdit2.StoreColorAsInteger = true;
      // 
      // colParagraph
      // 
      this.colParagraph.FieldName = "Paragraph";
      this.colParagraph.Name = "colParagraph";
      resources.ApplyResources(this.colParagraph, "colParagraph");
      // 
      // colKurzname
      // 
      this.colKurzname.FieldName = "Kurzname";
      this.colKurzname.Name = "colKurzname";
      resources.ApplyResources(this.colKurzname, "colKurzname");
      // 
      // colName
      // 
      this.colName.FieldName = "Name";
      this.colName.Name = "colName";
      resources.ApplyResources(this.colName, "colName");
      // 
      // colErlöskontoId
      // 
      resources.ApplyResources(this.colErlöskontoId, "colErlöskontoId");
      this.colErlöskontoId.FieldName = "ErlöskontoId";
      this.colErlöskontoId.Name = "colErlöskontoId";
      // 
      // colUmsatzsteuer
      // 
      this.colUmsatzsteuer.FieldName = "Umsatzsteuer";
      this.colUmsatzsteuer.Name = "colUmsatzsteuer";
      resources.ApplyResources(this.colUmsatzsteuer, "colUmsatzsteuer");
      // 
      // colEinkaufspreis
      // 
      this.colEinkaufspreis.DisplayFormat.FormatString = "c2";
      this.colEinkaufspreis.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
      this.colEinkaufspreis.FieldName = "Einkaufspreis";
      this.colEinkaufspreis.Name = "colEinkaufspreis";
      resources.ApplyResources(this.colEinkaufspreis, "colEinkaufspreis");
      // 
      // colEinzelpreis
      // 
      this.colEinzelpreis.DisplayFormat.FormatString = "c2";
      this.colEinzelpreis.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
      this.colEinzelpreis.FieldName = "Einzelpreis";
      this.colEinzelpreis.Name = "colEinzelpreis";
      resources.ApplyResources(this.colEinzelpreis, "colEinzelpreis");
      // 
      // colEinheit
      // 
      this.colEinheit.FieldName = "Einheit";
      this.colEinheit.Name = "colEinheit";
      resources.ApplyResources(this.colEinheit, "colEinheit");
      // 
      // colAktualisieren
      // 
      this.colAktualisieren.FieldName = "Aktualisieren";
      this.colAktualisieren.Name = "colAktualisieren";
      resources.ApplyResources(this.colAktualisieren, "colAktualisieren");
      // 
      // gridColumnERechnungEinheit
      // 
      resources.ApplyResources(this.gridColumnERechnungEinheit, "gridColumnERechnungEinheit");
      this.gridColumnERechnungEinheit.FieldName = "ERechnungEinheitId";
      this.gridColumnERechnungEinheit.Name = "gridColumnERechnungEinheit";
      // 
      // repositoryItemColorEdit1
      // 
      resources.ApplyResources(this.repositoryItemColorEdit1, "repositoryItemColorEdit1");
      this.repositoryItemColorEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemColorEdit1.Buttons"))))});
      this.repositoryItemColorEdit1.Name = "repositoryItemColorEdit1";
      // 
      // repositoryItemPictureEdit1
      // 
      this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
      // 
      // layoutControlGroup2
      // 
      resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
      this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup2.GroupBordersVisible = false;
      this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupModule,
            this.layoutControlGroupArtikel,
            this.splitterItem1,
            this.layoutControlGroupHtmlDesigner,
            this.splitterItem2});
      this.layoutControlGroup2.Name = "Root";
      this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
      this.layoutControlGroup2.Size = new System.Drawing.Size(1342, 705);
      this.layoutControlGroup2.TextVisible = false;
      // 
      // layoutControlGroupModule
      // 
      resources.ApplyResources(this.layoutControlGroupModule, "layoutControlGroupModule");
      this.layoutControlGroupModule.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
      this.layoutControlGroupModule.Location = new System.Drawing.Point(0, 0);
      this.layoutControlGroupModule.Name = "layoutControlGroupModule";
      this.layoutControlGroupModule.Size = new System.Drawing.Size(640, 701);
      // 
      // layoutControlItem1
      // 
      this.layoutControlItem1.Control = this.treeList1;
      resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
      this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem1.Name = "layoutControlItem1";
      this.layoutControlItem1.Size = new System.Drawing.Size(616, 656);
      this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem1.TextVisible = false;
      // 
      // layoutControlGroupArtikel
      // 
      resources.ApplyResources(this.layoutControlGroupArtikel, "layoutControlGroupArtikel");
      this.layoutControlGroupArtikel.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3});
      this.layoutControlGroupArtikel.Location = new System.Drawing.Point(650, 0);
      this.layoutControlGroupArtikel.Name = "layoutControlGroupArtikel";
      this.layoutControlGroupArtikel.Size = new System.Drawing.Size(688, 462);
      // 
      // layoutControlItem3
      // 
      this.layoutControlItem3.Control = this.gridControl1;
      resources.ApplyResources(this.layoutControlItem3, "layoutControlItem3");
      this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem3.Name = "layoutControlItem3";
      this.layoutControlItem3.Size = new System.Drawing.Size(664, 417);
      this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem3.TextVisible = false;
      // 
      // splitterItem1
      // 
      this.splitterItem1.AllowHotTrack = true;
      resources.ApplyResources(this.splitterItem1, "splitterItem1");
      this.splitterItem1.Location = new System.Drawing.Point(640, 0);
      this.splitterItem1.Name = "splitterItem1";
      this.splitterItem1.Size = new System.Drawing.Size(10, 701);
      // 
      // layoutControlGroupHtmlDesigner
      // 
      resources.ApplyResources(this.layoutControlGroupHtmlDesigner, "layoutControlGroupHtmlDesigner");
      this.layoutControlGroupHtmlDesigner.HeaderButtonsLocation = DevExpress.Utils.GroupElementLocation.AfterText;
      this.layoutControlGroupHtmlDesigner.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4});
      this.layoutControlGroupHtmlDesigner.Location = new System.Drawing.Point(650, 472);
      this.layoutControlGroupHtmlDesigner.Name = "layoutControlGroupHtmlDesigner";
      this.layoutControlGroupHtmlDesigner.Size = new System.Drawing.Size(688, 229);
      this.layoutControlGroupHtmlDesigner.TextLocation = DevExpress.Utils.Locations.Default;
      // 
      // layoutControlItem4
      // 
      this.layoutControlItem4.Control = this.abrechnungsartHtmlEditControl1;
      resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
      this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem4.Name = "layoutControlItem4";
      this.layoutControlItem4.Size = new System.Drawing.Size(664, 184);
      this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem4.TextVisible = false;
      // 
      // splitterItem2
      // 
      this.splitterItem2.AllowHotTrack = true;
      resources.ApplyResources(this.splitterItem2, "splitterItem2");
      this.splitterItem2.Location = new System.Drawing.Point(650, 462);
      this.splitterItem2.Name = "splitterItem2";
      this.splitterItem2.Size = new System.Drawing.Size(688, 10);
      // 
      // contextMenuStripBackground
      // 
      this.contextMenuStripBackground.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.NeuesLvToolStripMenuItem,
            this.NeueArtikelgruppeToolStripMenuItem,
            this.ImportiereRechnungsmodulToolStripMenuItem});
      this.contextMenuStripBackground.Name = "contextMenuStripLV";
      resources.ApplyResources(this.contextMenuStripBackground, "contextMenuStripBackground");
      // 
      // NeuesLvToolStripMenuItem
      // 
      resources.ApplyResources(this.NeuesLvToolStripMenuItem, "NeuesLvToolStripMenuItem");
      this.NeuesLvToolStripMenuItem.Name = "NeuesLvToolStripMenuItem";
      // 
      // NeueArtikelgruppeToolStripMenuItem
      // 
      resources.ApplyResources(this.NeueArtikelgruppeToolStripMenuItem, "NeueArtikelgruppeToolStripMenuItem");
      this.NeueArtikelgruppeToolStripMenuItem.Name = "NeueArtikelgruppeToolStripMenuItem";
      // 
      // ImportiereRechnungsmodulToolStripMenuItem
      // 
      resources.ApplyResources(this.ImportiereRechnungsmodulToolStripMenuItem, "ImportiereRechnungsmodulToolStripMenuItem");
      this.ImportiereRechnungsmodulToolStripMenuItem.Name = "ImportiereRechnungsmodulToolStripMenuItem";
      // 
      // GBArtikelstamm
      // 
      this.Controls.Add(this.layoutControlArtikel);
      this.Name = "GBArtikelstamm";
      resources.ApplyResources(this, "$this");
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.iArtikelBindingSource)).EndInit();
      this.contextMenuStripModule.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dockManagerArtikel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlArtikel)).EndInit();
      this.layoutControlArtikel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBox1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemColorEdit1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupModule)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupArtikel)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupHtmlDesigner)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
      this.contextMenuStripBackground.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion
    private DevExpress.XtraBars.Docking.DockManager dockManagerArtikel;
    private System.Windows.Forms.ContextMenuStrip contextMenuStripModule;
    private System.Windows.Forms.ToolStripMenuItem NeuToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem UmbenennenToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem LöschenToolStripMenuItem;
    private XtraGrid.AutoGridColumnInitializer autoGridColumnInitializer1;
    private System.Windows.Forms.BindingSource iArtikelBindingSource;
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox2;
    private System.Windows.Forms.ToolStripMenuItem ImportierenToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem ExportierenToolStripMenuItem;
    private DevExpress.XtraLayout.LayoutControl layoutControlArtikel;
    private Abrechnungsmodule.Base.AbrechnungsartHtmlEditControl abrechnungsartHtmlEditControl1;
    private DevExpress.XtraGrid.GridControl gridControl1;
    private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
    private DevExpress.XtraGrid.Columns.GridColumn colRechnungsmodul;
    private DevExpress.XtraGrid.Columns.GridColumn colIcon;
    private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit2;
    private DevExpress.XtraGrid.Columns.GridColumn colFarbe;
    private DevExpress.XtraEditors.Repository.RepositoryItemColorEdit repositoryItemColorEdit2;
    private DevExpress.XtraGrid.Columns.GridColumn colParagraph;
    private DevExpress.XtraGrid.Columns.GridColumn colKurzname;
    private DevExpress.XtraGrid.Columns.GridColumn colName;
    private DevExpress.XtraGrid.Columns.GridColumn colErlöskontoId;
    private DevExpress.XtraGrid.Columns.GridColumn colUmsatzsteuer;
    private DevExpress.XtraGrid.Columns.GridColumn colEinkaufspreis;
    private DevExpress.XtraGrid.Columns.GridColumn colEinzelpreis;
    private DevExpress.XtraGrid.Columns.GridColumn colEinheit;
    private DevExpress.XtraGrid.Columns.GridColumn colAktualisieren;
    private DevExpress.XtraEditors.Repository.RepositoryItemColorEdit repositoryItemColorEdit1;
    private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupModule;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupArtikel;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
    private DevExpress.XtraLayout.SplitterItem splitterItem1;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupHtmlDesigner;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
    private DevExpress.XtraLayout.SplitterItem splitterItem2;
    private DevExpress.XtraTreeList.TreeList treeList1;
    private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
    private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnKonto;
    private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnBuchungsart;
    private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnAusblenden;
    private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
    private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    private System.Windows.Forms.ContextMenuStrip contextMenuStripBackground;
    private System.Windows.Forms.ToolStripMenuItem NeuesLvToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem NeueArtikelgruppeToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem ImportiereRechnungsmodulToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem suchenUndErsetzenToolStripMenuItem;
    private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnKurzname;
    private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnAbschlagskonto;
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBox1;
    private DevExpress.XtraGrid.Columns.GridColumn gridColumnERechnungEinheit;

  }
}
