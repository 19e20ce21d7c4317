#pragma warning disable 1591

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	partial class GBAbrechnungsmodule
	{
		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBAbrechnungsmodule));
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions serializableAppearanceObject8 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.repositoryItemDateEdit12 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.alsStandardwertFestlegenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.standardwerLöschenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.layoutControlAusgabe = new DevExpress.XtraLayout.LayoutControl();
            this.imageComboBoxEditUmsatzsteuer = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.simpleButtonKtReload = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonKtChange = new DevExpress.XtraEditors.SimpleButton();
            this.comboBoxAusgabe = new GBComboBoxRechnungsAusgabe();
            this.contextMenuStripAusgabe = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.htmlVorlageBearbeitenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rtfVorlageBearbeitenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cSSDateiBearbeitenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.layoutBearbeitenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkBoxUst = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemAusgabe = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemMitUst = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemKostenträgerLabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemKostenträger = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemKostenträgerChange = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemKostenträgerReload = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemUstSatz = new DevExpress.XtraLayout.LayoutControlItem();
            this.validateExtender = new VELVORA.Core.Forms.Controls.ValidateExtender();
            this.lateDataBindProvider = new VELVORA.Core.Forms.Components.LateDataBindProvider();
            this.htmlDesignerKopf = new VELVORA.Core.Forms.Html.HtmlEditControl();
            this.htmlDesignerFuss = new VELVORA.Core.Forms.Html.HtmlEditControl();
            this.groupBoxKopf = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.splitterBegleittext = new VELVORA.Core.Forms.Controls.GBSplitter();
            this.groupBoxFuss = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.hideContainerLeft = new DevExpress.XtraBars.Docking.AutoHideContainer();
            this.dockPanelEigenschaften = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer6 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.propertyGridControlEigenschaften = new VELVORA.GEObüro.Abrechnungsmodule.Forms.AbrechnungsmodulPropertyGridControl();
            this.panelContainer2 = new DevExpress.XtraBars.Docking.DockPanel();
            this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.gridControlLeistungsAuswahl = new DevExpress.XtraGrid.GridControl();
            this.leistungBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridViewLeistungen = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colVerzeichnis = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colRechnungsmodulId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colArtikelstammId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dockPanelFavoriten = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.gridControlFavoriten = new DevExpress.XtraGrid.GridControl();
            this.artikelstammLabelBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colArtikelstammId1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.editorWrapperControlFavoritArtikelLabel = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.dockPanelXRechnung = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer7 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.propertyGridControlXRechnung = new CustomPropertyGridControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dockPanelAusgabe = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel3_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.xtraScrollableControl2 = new DevExpress.XtraEditors.XtraScrollableControl();
            this.panelContainer3 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelNebenkosten = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer5 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.gridControlContainerNebenkosten = new VELVORA.GEObüro.Abrechnungsmodule.Forms.RechnungsdatenGridControlContainer();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.checkEditSortierung = new DevExpress.XtraEditors.CheckEdit();
            this.dockPanelVoransicht = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelBegleittext = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer3 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.dockPanelStunden = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer4 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.gridControlContainerStunden = new VELVORA.GEObüro.Abrechnungsmodule.Forms.RechnungsdatenGridControlContainer();
            this.dockPanelDokumente = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer2 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.basislisteDokumente = new GBBasisListe();
            this.panelParameter = new VELVORA.Core.Forms.GBPanel();
            this.tableLayoutPanel43 = new System.Windows.Forms.TableLayoutPanel();
            this.simpleButtonAnsatzDuplizieren = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new GBLabel();
            this.comboBoxAnsatz = new GBComboBoxRechnungsdaten();
            this.comboboxAuftrag = new GBComboBoxAuftrag();
            this.labelAnsatzNr = new GBLabel();
            this.popupContainerEditAddAnsatzvorlagen = new DevExpress.XtraEditors.PopupContainerEdit();
            this.popupContainerControlAnsatzvorlagen = new DevExpress.XtraEditors.PopupContainerControl();
            this.addAnsatzvorlageControl1 = new VELVORA.GEObüro.Abrechnungsmodule.Forms.AddAnsatzvorlageControl();
            this.simpleButtonGaebImport = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonGaebExport = new DevExpress.XtraEditors.SimpleButton();
            this.pictureEditKostatWebSent = new DevExpress.XtraEditors.PictureEdit();
            this.simpleButtonKostatWebFehler = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonKostat = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonDialogeTesten = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAlleAnsatzdatenPrüfen = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAnsatzPrüfen = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAnsatzLaden = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonAnsatzSpeichern = new DevExpress.XtraEditors.SimpleButton();
            this.dockPanelKeyboardNavigator1 = new VELVORA.GEObüro.Windows.Forms.Controls.DockPanelKeyboardNavigator();
            this.panelInfo = new VELVORA.Core.Forms.GBPanel();
            this.labelInfo = new GBLabel();
            this.contextMenuStripInfo = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.lizenzControllerExtender1 = new VELVORA.GEObüro.Windows.Forms.Components.LizenzControllerExtender(this.components);
            this.abrechnungsartenListe = new VELVORA.GEObüro.Abrechnungsmodule.Base.AbrechnungsartenListe();
            this.tableLayoutPanel44 = new System.Windows.Forms.TableLayoutPanel();
            this.checkedListBoxControlGEOgrafObjekte = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.buttonGEOgrafObjekteEinfügen = new DevExpress.XtraEditors.SimpleButton();
            this.label8 = new GBLabel();
            this.autoGridColumnInitializerLeistungsAuswahl = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
            this.comboBoxKostenträger = new VELVORA.GEObüro.Windows.Forms.Controls.GBComboBoxKostenträger();
            this.autoGridColumnInitializerFavorit = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit12.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlAusgabe)).BeginInit();
            this.layoutControlAusgabe.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditUmsatzsteuer.Properties)).BeginInit();
            this.contextMenuStripAusgabe.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxUst.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAusgabe)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMitUst)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKostenträgerLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKostenträger)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKostenträgerChange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKostenträgerReload)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemUstSatz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxKopf)).BeginInit();
            this.groupBoxKopf.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxFuss)).BeginInit();
            this.groupBoxFuss.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            this.hideContainerLeft.SuspendLayout();
            this.dockPanelEigenschaften.SuspendLayout();
            this.controlContainer6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControlEigenschaften)).BeginInit();
            this.panelContainer2.SuspendLayout();
            this.panelContainer1.SuspendLayout();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlLeistungsAuswahl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.leistungBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewLeistungen)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.dockPanelFavoriten.SuspendLayout();
            this.dockPanel2_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlFavoriten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.artikelstammLabelBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.dockPanelXRechnung.SuspendLayout();
            this.controlContainer7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
            this.layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControlXRechnung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.dockPanelAusgabe.SuspendLayout();
            this.dockPanel3_Container.SuspendLayout();
            this.xtraScrollableControl2.SuspendLayout();
            this.panelContainer3.SuspendLayout();
            this.dockPanelNebenkosten.SuspendLayout();
            this.controlContainer5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSortierung.Properties)).BeginInit();
            this.dockPanelVoransicht.SuspendLayout();
            this.dockPanelBegleittext.SuspendLayout();
            this.controlContainer3.SuspendLayout();
            this.dockPanelStunden.SuspendLayout();
            this.controlContainer4.SuspendLayout();
            this.dockPanelDokumente.SuspendLayout();
            this.controlContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelParameter)).BeginInit();
            this.panelParameter.SuspendLayout();
            this.tableLayoutPanel43.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEditAddAnsatzvorlagen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControlAnsatzvorlagen)).BeginInit();
            this.popupContainerControlAnsatzvorlagen.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditKostatWebSent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelInfo)).BeginInit();
            this.panelInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxControlGEOgrafObjekte)).BeginInit();
            this.SuspendLayout();
            // 
            // repositoryItemDateEdit12
            // 
            this.repositoryItemDateEdit12.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit12.Buttons"))))});
            this.repositoryItemDateEdit12.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemDateEdit12.Name = "repositoryItemDateEdit12";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // alsStandardwertFestlegenToolStripMenuItem
            // 
            this.alsStandardwertFestlegenToolStripMenuItem.Name = "alsStandardwertFestlegenToolStripMenuItem";
            resources.ApplyResources(this.alsStandardwertFestlegenToolStripMenuItem, "alsStandardwertFestlegenToolStripMenuItem");
            // 
            // standardwerLöschenToolStripMenuItem
            // 
            this.standardwerLöschenToolStripMenuItem.Name = "standardwerLöschenToolStripMenuItem";
            resources.ApplyResources(this.standardwerLöschenToolStripMenuItem, "standardwerLöschenToolStripMenuItem");
            // 
            // layoutControlAusgabe
            // 
            this.layoutControlAusgabe.Controls.Add(this.imageComboBoxEditUmsatzsteuer);
            this.layoutControlAusgabe.Controls.Add(this.simpleButtonKtReload);
            this.layoutControlAusgabe.Controls.Add(this.simpleButtonKtChange);
            this.layoutControlAusgabe.Controls.Add(this.comboBoxKostenträger);
            this.layoutControlAusgabe.Controls.Add(this.label8);
            this.layoutControlAusgabe.Controls.Add(this.comboBoxAusgabe);
            this.layoutControlAusgabe.Controls.Add(this.checkBoxUst);
            resources.ApplyResources(this.layoutControlAusgabe, "layoutControlAusgabe");
            this.layoutControlAusgabe.Name = "layoutControlAusgabe";
            this.layoutControlAusgabe.Root = this.layoutControlGroup2;
            // 
            // imageComboBoxEditUmsatzsteuer
            // 
            resources.ApplyResources(this.imageComboBoxEditUmsatzsteuer, "imageComboBoxEditUmsatzsteuer");
            this.imageComboBoxEditUmsatzsteuer.Name = "imageComboBoxEditUmsatzsteuer";
            this.imageComboBoxEditUmsatzsteuer.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("imageComboBoxEditUmsatzsteuer.Properties.Buttons"))))});
            this.imageComboBoxEditUmsatzsteuer.StyleController = this.layoutControlAusgabe;
            // 
            // simpleButtonKtReload
            // 
            this.simpleButtonKtReload.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.simpleButtonKtReload, "simpleButtonKtReload");
            this.simpleButtonKtReload.Name = "simpleButtonKtReload";
            this.simpleButtonKtReload.StyleController = this.layoutControlAusgabe;
            this.simpleButtonKtReload.Click += new System.EventHandler(this.simpleButtonKtReload_Click);
            // 
            // simpleButtonKtChange
            // 
            this.simpleButtonKtChange.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            resources.ApplyResources(this.simpleButtonKtChange, "simpleButtonKtChange");
            this.simpleButtonKtChange.Name = "simpleButtonKtChange";
            this.simpleButtonKtChange.StyleController = this.layoutControlAusgabe;
            this.simpleButtonKtChange.Click += new System.EventHandler(this.simpleButtonKtChange_Click);
            // 
            // comboBoxAusgabe
            // 
            this.comboBoxAusgabe.ContextMenuStrip = this.contextMenuStripAusgabe;
            this.lateDataBindProvider.SetControlPropertyName(this.comboBoxAusgabe, "SelectedValue");
            this.validateExtender.SetEmptyAllowed(this.comboBoxAusgabe, true);
            resources.ApplyResources(this.comboBoxAusgabe, "comboBoxAusgabe");
            this.comboBoxAusgabe.Name = "comboBoxAusgabe";
            this.lateDataBindProvider.SetObjectPropertyName(this.comboBoxAusgabe, "RechnungsAusgabe");
            this.comboBoxAusgabe.SelectedIndexChanged += new System.EventHandler(this.comboBoxAusgabe_SelectedIndexChanged);
            // 
            // contextMenuStripAusgabe
            // 
            this.contextMenuStripAusgabe.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStripAusgabe.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.htmlVorlageBearbeitenToolStripMenuItem,
            this.rtfVorlageBearbeitenToolStripMenuItem,
            this.cSSDateiBearbeitenToolStripMenuItem,
            this.layoutBearbeitenToolStripMenuItem});
            this.contextMenuStripAusgabe.Name = "contextMenuStripAusgabe";
            resources.ApplyResources(this.contextMenuStripAusgabe, "contextMenuStripAusgabe");
            this.contextMenuStripAusgabe.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripAusgabe_Opening);
            // 
            // htmlVorlageBearbeitenToolStripMenuItem
            // 
            this.htmlVorlageBearbeitenToolStripMenuItem.Name = "htmlVorlageBearbeitenToolStripMenuItem";
            resources.ApplyResources(this.htmlVorlageBearbeitenToolStripMenuItem, "htmlVorlageBearbeitenToolStripMenuItem");
            this.htmlVorlageBearbeitenToolStripMenuItem.Click += new System.EventHandler(this.htmlVorlageBearbeitenToolStripMenuItem_Click);
            // 
            // rtfVorlageBearbeitenToolStripMenuItem
            // 
            this.rtfVorlageBearbeitenToolStripMenuItem.Name = "rtfVorlageBearbeitenToolStripMenuItem";
            resources.ApplyResources(this.rtfVorlageBearbeitenToolStripMenuItem, "rtfVorlageBearbeitenToolStripMenuItem");
            this.rtfVorlageBearbeitenToolStripMenuItem.Click += new System.EventHandler(this.rTFVorlageBearbeitenToolStripMenuItem_Click);
            // 
            // cSSDateiBearbeitenToolStripMenuItem
            // 
            this.cSSDateiBearbeitenToolStripMenuItem.Name = "cSSDateiBearbeitenToolStripMenuItem";
            resources.ApplyResources(this.cSSDateiBearbeitenToolStripMenuItem, "cSSDateiBearbeitenToolStripMenuItem");
            // 
            // layoutBearbeitenToolStripMenuItem
            // 
            this.layoutBearbeitenToolStripMenuItem.Name = "layoutBearbeitenToolStripMenuItem";
            resources.ApplyResources(this.layoutBearbeitenToolStripMenuItem, "layoutBearbeitenToolStripMenuItem");
            // 
            // checkBoxUst
            // 
            this.checkBoxUst.Checked = false;
            this.lateDataBindProvider.SetControlPropertyName(this.checkBoxUst, "Checked");
            resources.ApplyResources(this.checkBoxUst, "checkBoxUst");
            this.checkBoxUst.Name = "checkBoxUst";
            this.lateDataBindProvider.SetObjectPropertyName(this.checkBoxUst, "UstAbrechnen");
            this.checkBoxUst.Properties.Appearance.Options.UseTextOptions = true;
            this.checkBoxUst.Properties.Caption = resources.GetString("checkBoxUst.Properties.Caption");
            this.checkBoxUst.Properties.ValueGrayed = false;
            this.checkBoxUst.StyleController = this.layoutControlAusgabe;
            this.checkBoxUst.ThreeState = false;
            this.checkBoxUst.UseVisualStyleBackColor = true;
            this.checkBoxUst.CheckedChanged += new System.EventHandler(this.checkBoxUst_CheckedChanged);
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemAusgabe,
            this.layoutControlItemMitUst,
            this.layoutControlItemKostenträgerLabel,
            this.layoutControlItemKostenträger,
            this.layoutControlItemKostenträgerChange,
            this.layoutControlItemKostenträgerReload,
            this.emptySpaceItem1,
            this.layoutControlItemUstSatz});
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 2);
            this.layoutControlGroup2.Size = new System.Drawing.Size(315, 221);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItemAusgabe
            // 
            this.layoutControlItemAusgabe.Control = this.comboBoxAusgabe;
            this.layoutControlItemAusgabe.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemAusgabe.Name = "layoutControlItemAusgabe";
            this.layoutControlItemAusgabe.Size = new System.Drawing.Size(311, 25);
            this.layoutControlItemAusgabe.TextVisible = false;
            // 
            // layoutControlItemMitUst
            // 
            this.layoutControlItemMitUst.Control = this.checkBoxUst;
            this.layoutControlItemMitUst.Location = new System.Drawing.Point(0, 25);
            this.layoutControlItemMitUst.Name = "layoutControlItemMitUst";
            this.layoutControlItemMitUst.Size = new System.Drawing.Size(311, 24);
            this.layoutControlItemMitUst.TextVisible = false;
            // 
            // layoutControlItemKostenträgerLabel
            // 
            this.layoutControlItemKostenträgerLabel.Control = this.label8;
            this.layoutControlItemKostenträgerLabel.Location = new System.Drawing.Point(0, 73);
            this.layoutControlItemKostenträgerLabel.Name = "layoutControlItemKostenträgerLabel";
            this.layoutControlItemKostenträgerLabel.Size = new System.Drawing.Size(311, 24);
            this.layoutControlItemKostenträgerLabel.TextVisible = false;
            // 
            // layoutControlItemKostenträger
            // 
            this.layoutControlItemKostenträger.Control = this.comboBoxKostenträger;
            this.layoutControlItemKostenträger.Location = new System.Drawing.Point(0, 97);
            this.layoutControlItemKostenträger.Name = "layoutControlItemKostenträger";
            this.layoutControlItemKostenträger.Size = new System.Drawing.Size(259, 26);
            this.layoutControlItemKostenträger.TextVisible = false;
            // 
            // layoutControlItemKostenträgerChange
            // 
            this.layoutControlItemKostenträgerChange.Control = this.simpleButtonKtChange;
            this.layoutControlItemKostenträgerChange.Location = new System.Drawing.Point(259, 97);
            this.layoutControlItemKostenträgerChange.Name = "layoutControlItemKostenträgerChange";
            this.layoutControlItemKostenträgerChange.Size = new System.Drawing.Size(26, 26);
            this.layoutControlItemKostenträgerChange.TextVisible = false;
            // 
            // layoutControlItemKostenträgerReload
            // 
            this.layoutControlItemKostenträgerReload.Control = this.simpleButtonKtReload;
            this.layoutControlItemKostenträgerReload.Location = new System.Drawing.Point(285, 97);
            this.layoutControlItemKostenträgerReload.Name = "layoutControlItemKostenträgerReload";
            this.layoutControlItemKostenträgerReload.Size = new System.Drawing.Size(26, 26);
            this.layoutControlItemKostenträgerReload.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 123);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(311, 94);
            // 
            // layoutControlItemUstSatz
            // 
            this.layoutControlItemUstSatz.Control = this.imageComboBoxEditUmsatzsteuer;
            this.layoutControlItemUstSatz.Location = new System.Drawing.Point(0, 49);
            this.layoutControlItemUstSatz.Name = "layoutControlItemUstSatz";
            this.layoutControlItemUstSatz.Size = new System.Drawing.Size(311, 24);
            resources.ApplyResources(this.layoutControlItemUstSatz, "layoutControlItemUstSatz");
            this.layoutControlItemUstSatz.TextSize = new System.Drawing.Size(50, 13);
            // 
            // lateDataBindProvider
            // 
            this.lateDataBindProvider.ReadingValue += new System.EventHandler(this.lateDataBindProvider_ResetingControl);
            this.lateDataBindProvider.WritingValue += new System.EventHandler(this.lateDataBindProvider_AcceptingControl);
            this.lateDataBindProvider.CheckChangesControl += new System.EventHandler(this.lateDataBindProvider_CheckChangesControl);
            // 
            // htmlDesignerKopf
            // 
            this.htmlDesignerKopf.ActiveView = VELVORA.Core.Forms.Html.HtmlEditControl.ViewType.Designer;
            resources.ApplyResources(this.htmlDesignerKopf, "htmlDesignerKopf");
            this.htmlDesignerKopf.BodyHtml = null;
            this.htmlDesignerKopf.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lateDataBindProvider.SetControlPropertyName(this.htmlDesignerKopf, "BodyHtml");
            this.htmlDesignerKopf.EditMode = false;
            this.htmlDesignerKopf.Name = "htmlDesignerKopf";
            this.lateDataBindProvider.SetObjectPropertyName(this.htmlDesignerKopf, "KopfAusgabe");
            this.htmlDesignerKopf.ShowTextbausteinContextMenuItem = false;
            // 
            // htmlDesignerFuss
            // 
            this.htmlDesignerFuss.ActiveView = VELVORA.Core.Forms.Html.HtmlEditControl.ViewType.Designer;
            resources.ApplyResources(this.htmlDesignerFuss, "htmlDesignerFuss");
            this.htmlDesignerFuss.BodyHtml = null;
            this.htmlDesignerFuss.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lateDataBindProvider.SetControlPropertyName(this.htmlDesignerFuss, "BodyHtml");
            this.htmlDesignerFuss.EditMode = false;
            this.htmlDesignerFuss.Name = "htmlDesignerFuss";
            this.lateDataBindProvider.SetObjectPropertyName(this.htmlDesignerFuss, "FussAusgabe");
            this.htmlDesignerFuss.ShowTextbausteinContextMenuItem = false;
            // 
            // groupBoxKopf
            // 
            this.groupBoxKopf.Controls.Add(this.htmlDesignerKopf);
            resources.ApplyResources(this.groupBoxKopf, "groupBoxKopf");
            this.groupBoxKopf.Name = "groupBoxKopf";
            // 
            // splitterBegleittext
            // 
            this.splitterBegleittext.ControlToHide = this.groupBoxFuss;
            resources.ApplyResources(this.splitterBegleittext, "splitterBegleittext");
            this.splitterBegleittext.Name = "splitterBegleittext";
            this.splitterBegleittext.TabStop = false;
            // 
            // groupBoxFuss
            // 
            this.groupBoxFuss.Controls.Add(this.htmlDesignerFuss);
            resources.ApplyResources(this.groupBoxFuss, "groupBoxFuss");
            this.groupBoxFuss.Name = "groupBoxFuss";
            // 
            // dockManager1
            // 
            this.dockManager1.AutoHideContainers.AddRange(new DevExpress.XtraBars.Docking.AutoHideContainer[] {
            this.hideContainerLeft});
            this.dockManager1.AutoHideSpeed = 5;
            this.dockManager1.DockingOptions.HidePanelsImmediately = DevExpress.XtraBars.Docking.Helpers.HidePanelsImmediatelyMode.Always;
            this.dockManager1.DockingOptions.ShowCloseButton = false;
            this.dockManager1.DockingOptions.ShowMaximizeButton = false;
            this.dockManager1.Form = this;
            this.dockManager1.LayoutVersion = "9";
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.panelContainer2,
            this.panelContainer3});
            this.dockManager1.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "DevExpress.XtraBars.StandaloneBarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl"});
            // 
            // hideContainerLeft
            // 
            this.hideContainerLeft.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.hideContainerLeft.Controls.Add(this.dockPanelEigenschaften);
            resources.ApplyResources(this.hideContainerLeft, "hideContainerLeft");
            this.hideContainerLeft.Name = "hideContainerLeft";
            // 
            // dockPanelEigenschaften
            // 
            this.dockPanelEigenschaften.Controls.Add(this.controlContainer6);
            this.dockPanelEigenschaften.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanelEigenschaften.FloatVertical = true;
            this.dockPanelEigenschaften.ID = new System.Guid("7a0c527d-4b40-4ac7-8988-7eea86b187c3");
            resources.ApplyResources(this.dockPanelEigenschaften, "dockPanelEigenschaften");
            this.dockPanelEigenschaften.Name = "dockPanelEigenschaften";
            this.dockPanelEigenschaften.OriginalSize = new System.Drawing.Size(245, 200);
            this.dockPanelEigenschaften.SavedDock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.dockPanelEigenschaften.SavedIndex = 0;
            this.dockPanelEigenschaften.Visibility = DevExpress.XtraBars.Docking.DockVisibility.AutoHide;
            // 
            // controlContainer6
            // 
            this.controlContainer6.Controls.Add(this.propertyGridControlEigenschaften);
            resources.ApplyResources(this.controlContainer6, "controlContainer6");
            this.controlContainer6.Name = "controlContainer6";
            // 
            // propertyGridControlEigenschaften
            // 
            resources.ApplyResources(this.propertyGridControlEigenschaften, "propertyGridControlEigenschaften");
            this.propertyGridControlEigenschaften.Name = "propertyGridControlEigenschaften";
            this.propertyGridControlEigenschaften.OptionsBehavior.ResizeRowHeaders = false;
            this.propertyGridControlEigenschaften.OptionsLayout.LayoutVersion = "5";
            this.propertyGridControlEigenschaften.OptionsView.AllowReadOnlyRowAppearance = DevExpress.Utils.DefaultBoolean.True;
            // 
            // panelContainer2
            // 
            this.panelContainer2.Controls.Add(this.panelContainer1);
            this.panelContainer2.Controls.Add(this.dockPanelAusgabe);
            this.panelContainer2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.panelContainer2.ID = new System.Guid("27accd5d-1129-4f76-b5ea-17204d0e2731");
            resources.ApplyResources(this.panelContainer2, "panelContainer2");
            this.panelContainer2.Name = "panelContainer2";
            this.panelContainer2.OriginalSize = new System.Drawing.Size(322, 200);
            // 
            // panelContainer1
            // 
            this.panelContainer1.ActiveChild = this.dockPanel1;
            this.panelContainer1.Controls.Add(this.dockPanel1);
            this.panelContainer1.Controls.Add(this.dockPanelFavoriten);
            this.panelContainer1.Controls.Add(this.dockPanelXRechnung);
            this.panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.panelContainer1.ID = new System.Guid("ffaef7d6-fe16-4ba5-9202-00fb821d2341");
            resources.ApplyResources(this.panelContainer1, "panelContainer1");
            this.panelContainer1.Name = "panelContainer1";
            this.panelContainer1.OriginalSize = new System.Drawing.Size(322, 258);
            this.panelContainer1.Tabbed = true;
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanel1.ID = new System.Guid("2ddc0b25-1333-487c-912f-c518634b14ff");
            resources.ApplyResources(this.dockPanel1, "dockPanel1");
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.OriginalSize = new System.Drawing.Size(315, 202);
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.layoutControl1);
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.gridControlLeistungsAuswahl);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsSerialization.DiscardOldItems = true;
            this.layoutControl1.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.layoutControl1.OptionsSerialization.RestoreLayoutItemText = false;
            this.layoutControl1.Root = this.layoutControlGroup1;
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
            this.colVerzeichnis,
            this.colRechnungsmodulId,
            this.colArtikelstammId});
            this.gridViewLeistungen.GridControl = this.gridControlLeistungsAuswahl;
            this.gridViewLeistungen.GroupCount = 2;
            resources.ApplyResources(this.gridViewLeistungen, "gridViewLeistungen");
            this.gridViewLeistungen.Name = "gridViewLeistungen";
            this.gridViewLeistungen.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewLeistungen.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridViewLeistungen.OptionsBehavior.AllowIncrementalSearch = true;
            this.gridViewLeistungen.OptionsBehavior.AutoPopulateColumns = false;
            this.gridViewLeistungen.OptionsBehavior.ReadOnly = true;
            this.gridViewLeistungen.OptionsCustomization.AllowColumnMoving = false;
            this.gridViewLeistungen.OptionsFind.AlwaysVisible = true;
            this.gridViewLeistungen.OptionsFind.ShowCloseButton = false;
            this.gridViewLeistungen.OptionsMenu.ShowAutoFilterRowItem = false;
            this.gridViewLeistungen.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gridViewLeistungen.OptionsSelection.MultiSelect = true;
            this.gridViewLeistungen.OptionsView.ColumnAutoWidth = false;
            this.gridViewLeistungen.OptionsView.ShowGroupPanel = false;
            this.gridViewLeistungen.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colVerzeichnis, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colRechnungsmodulId, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // colVerzeichnis
            // 
            this.colVerzeichnis.FieldName = "Verzeichnis";
            this.colVerzeichnis.Name = "colVerzeichnis";
            this.colVerzeichnis.OptionsColumn.AllowEdit = false;
            this.colVerzeichnis.OptionsColumn.ReadOnly = true;
            resources.ApplyResources(this.colVerzeichnis, "colVerzeichnis");
            // 
            // colRechnungsmodulId
            // 
            resources.ApplyResources(this.colRechnungsmodulId, "colRechnungsmodulId");
            this.colRechnungsmodulId.FieldName = "RechnungsmodulId";
            this.colRechnungsmodulId.Name = "colRechnungsmodulId";
            this.colRechnungsmodulId.OptionsColumn.AllowEdit = false;
            this.colRechnungsmodulId.OptionsColumn.ReadOnly = true;
            this.colRechnungsmodulId.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            // 
            // colArtikelstammId
            // 
            resources.ApplyResources(this.colArtikelstammId, "colArtikelstammId");
            this.colArtikelstammId.FieldName = "ArtikelstammId";
            this.colArtikelstammId.Name = "colArtikelstammId";
            this.colArtikelstammId.OptionsColumn.AllowEdit = false;
            this.colArtikelstammId.OptionsColumn.ReadOnly = true;
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(315, 452);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridControlLeistungsAuswahl;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(295, 432);
            this.layoutControlItem1.TextVisible = false;
            // 
            // dockPanelFavoriten
            // 
            this.dockPanelFavoriten.Controls.Add(this.dockPanel2_Container);
            this.dockPanelFavoriten.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelFavoriten.ID = new System.Guid("e0eb0147-529b-4847-bd84-d63b04405efb");
            resources.ApplyResources(this.dockPanelFavoriten, "dockPanelFavoriten");
            this.dockPanelFavoriten.Name = "dockPanelFavoriten";
            this.dockPanelFavoriten.OriginalSize = new System.Drawing.Size(315, 202);
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Controls.Add(this.gridControlFavoriten);
            this.dockPanel2_Container.Controls.Add(this.editorWrapperControlFavoritArtikelLabel);
            resources.ApplyResources(this.dockPanel2_Container, "dockPanel2_Container");
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            // 
            // gridControlFavoriten
            // 
            this.gridControlFavoriten.DataSource = this.artikelstammLabelBindingSource;
            resources.ApplyResources(this.gridControlFavoriten, "gridControlFavoriten");
            this.gridControlFavoriten.MainView = this.gridView1;
            this.gridControlFavoriten.Name = "gridControlFavoriten";
            this.gridControlFavoriten.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // artikelstammLabelBindingSource
            // 
            this.artikelstammLabelBindingSource.DataSource = typeof(VELVORA.GEObüro.DAL.ArtikelstammLabel);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.colArtikelstammId1});
            this.gridView1.GridControl = this.gridControlFavoriten;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "RechnungsmodulId";
            this.gridColumn1.Name = "gridColumn1";
            this.gridColumn1.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // colArtikelstammId1
            // 
            resources.ApplyResources(this.colArtikelstammId1, "colArtikelstammId1");
            this.colArtikelstammId1.FieldName = "ArtikelstammId";
            this.colArtikelstammId1.Name = "colArtikelstammId1";
            this.colArtikelstammId1.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            // 
            // editorWrapperControlFavoritArtikelLabel
            // 
            this.editorWrapperControlFavoritArtikelLabel.ActiveFilter = true;
            resources.ApplyResources(this.editorWrapperControlFavoritArtikelLabel, "editorWrapperControlFavoritArtikelLabel");
            this.editorWrapperControlFavoritArtikelLabel.Name = "editorWrapperControlFavoritArtikelLabel";
            this.editorWrapperControlFavoritArtikelLabel.ResolveName = "GBArtikelLabel";
            this.editorWrapperControlFavoritArtikelLabel.TabellenName = "GBArtikelLabel";
            // 
            // dockPanelXRechnung
            // 
            this.dockPanelXRechnung.Controls.Add(this.controlContainer7);
            this.dockPanelXRechnung.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelXRechnung.ID = new System.Guid("f5f479f0-957d-4a89-a233-10f79afcee98");
            resources.ApplyResources(this.dockPanelXRechnung, "dockPanelXRechnung");
            this.dockPanelXRechnung.Name = "dockPanelXRechnung";
            this.dockPanelXRechnung.OriginalSize = new System.Drawing.Size(315, 202);
            // 
            // controlContainer7
            // 
            this.controlContainer7.Controls.Add(this.layoutControl2);
            resources.ApplyResources(this.controlContainer7, "controlContainer7");
            this.controlContainer7.Name = "controlContainer7";
            // 
            // layoutControl2
            // 
            this.layoutControl2.Controls.Add(this.propertyGridControlXRechnung);
            resources.ApplyResources(this.layoutControl2, "layoutControl2");
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.Root = this.Root;
            // 
            // propertyGridControlXRechnung
            // 
            this.propertyGridControlXRechnung.Cursor = System.Windows.Forms.Cursors.Default;
            this.propertyGridControlXRechnung.FindPanelVisible = true;
            resources.ApplyResources(this.propertyGridControlXRechnung, "propertyGridControlXRechnung");
            this.propertyGridControlXRechnung.Name = "propertyGridControlXRechnung";
            this.propertyGridControlXRechnung.OptionsFind.ShowCloseButton = false;
            this.propertyGridControlXRechnung.OptionsFind.Visibility = DevExpress.XtraVerticalGrid.FindPanelVisibility.Always;
            this.propertyGridControlXRechnung.OptionsView.AllowReadOnlyRowAppearance = DevExpress.Utils.DefaultBoolean.True;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(315, 452);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.propertyGridControlXRechnung;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(295, 432);
            this.layoutControlItem2.TextVisible = false;
            // 
            // dockPanelAusgabe
            // 
            this.dockPanelAusgabe.Controls.Add(this.dockPanel3_Container);
            this.dockPanelAusgabe.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.dockPanelAusgabe.FloatVertical = true;
            this.dockPanelAusgabe.ID = new System.Guid("376e35c1-33d2-4a79-a9f2-50a1185a831b");
            resources.ApplyResources(this.dockPanelAusgabe, "dockPanelAusgabe");
            this.dockPanelAusgabe.Name = "dockPanelAusgabe";
            this.dockPanelAusgabe.OriginalSize = new System.Drawing.Size(322, 500);
            // 
            // dockPanel3_Container
            // 
            this.dockPanel3_Container.Controls.Add(this.xtraScrollableControl2);
            resources.ApplyResources(this.dockPanel3_Container, "dockPanel3_Container");
            this.dockPanel3_Container.Name = "dockPanel3_Container";
            // 
            // xtraScrollableControl2
            // 
            this.xtraScrollableControl2.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.xtraScrollableControl2.Appearance.Options.UseBackColor = true;
            this.xtraScrollableControl2.Controls.Add(this.layoutControlAusgabe);
            resources.ApplyResources(this.xtraScrollableControl2, "xtraScrollableControl2");
            this.xtraScrollableControl2.Name = "xtraScrollableControl2";
            // 
            // panelContainer3
            // 
            this.panelContainer3.ActiveChild = this.dockPanelNebenkosten;
            this.panelContainer3.Controls.Add(this.dockPanelVoransicht);
            this.panelContainer3.Controls.Add(this.dockPanelBegleittext);
            this.panelContainer3.Controls.Add(this.dockPanelStunden);
            this.panelContainer3.Controls.Add(this.dockPanelNebenkosten);
            this.panelContainer3.Controls.Add(this.dockPanelDokumente);
            this.panelContainer3.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.panelContainer3.FloatVertical = true;
            this.panelContainer3.ID = new System.Guid("e24ebca2-c792-48af-95d6-22afe71bcf74");
            resources.ApplyResources(this.panelContainer3, "panelContainer3");
            this.panelContainer3.Name = "panelContainer3";
            this.panelContainer3.OriginalSize = new System.Drawing.Size(603, 320);
            this.panelContainer3.Tabbed = true;
            // 
            // dockPanelNebenkosten
            // 
            resources.ApplyResources(this.dockPanelNebenkosten, "dockPanelNebenkosten");
            this.dockPanelNebenkosten.Controls.Add(this.controlContainer5);
            this.dockPanelNebenkosten.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelNebenkosten.ID = new System.Guid("dff46c2d-dea8-446c-8825-f15ac54fe12c");
            this.dockPanelNebenkosten.Name = "dockPanelNebenkosten";
            this.dockPanelNebenkosten.OriginalSize = new System.Drawing.Size(941, 264);
            // 
            // controlContainer5
            // 
            this.controlContainer5.Controls.Add(this.panelControl2);
            this.controlContainer5.Controls.Add(this.panelControl1);
            resources.ApplyResources(this.controlContainer5, "controlContainer5");
            this.controlContainer5.Name = "controlContainer5";
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.gridControlContainerNebenkosten);
            resources.ApplyResources(this.panelControl2, "panelControl2");
            this.panelControl2.Name = "panelControl2";
            // 
            // gridControlContainerNebenkosten
            // 
            resources.ApplyResources(this.gridControlContainerNebenkosten, "gridControlContainerNebenkosten");
            this.gridControlContainerNebenkosten.Name = "gridControlContainerNebenkosten";
            this.gridControlContainerNebenkosten.RebuildAbrechnungsartenListeAktiv = true;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.checkEditSortierung);
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Name = "panelControl1";
            // 
            // checkEditSortierung
            // 
            resources.ApplyResources(this.checkEditSortierung, "checkEditSortierung");
            this.checkEditSortierung.Name = "checkEditSortierung";
            this.checkEditSortierung.Properties.Caption = resources.GetString("checkEditSortierung.Properties.Caption");
            this.checkEditSortierung.CheckedChanged += new System.EventHandler(this.checkEditSortierung_CheckedChanged);
            // 
            // dockPanelVoransicht
            // 
            this.dockPanelVoransicht.Controls.Add(this.controlContainer1);
            this.dockPanelVoransicht.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelVoransicht.FloatVertical = true;
            this.dockPanelVoransicht.ID = new System.Guid("fb3269a7-1833-4727-84de-3fac60bc4907");
            resources.ApplyResources(this.dockPanelVoransicht, "dockPanelVoransicht");
            this.dockPanelVoransicht.Name = "dockPanelVoransicht";
            this.dockPanelVoransicht.OriginalSize = new System.Drawing.Size(941, 264);
            // 
            // controlContainer1
            // 
            resources.ApplyResources(this.controlContainer1, "controlContainer1");
            this.controlContainer1.Name = "controlContainer1";
            this.controlContainer1.VisibleChanged += new System.EventHandler(this.controlContainer1_VisibleChanged);
            // 
            // dockPanelBegleittext
            // 
            this.dockPanelBegleittext.Controls.Add(this.controlContainer3);
            this.dockPanelBegleittext.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelBegleittext.FloatVertical = true;
            this.dockPanelBegleittext.ID = new System.Guid("2bfe351c-0320-4e35-a14e-ace5c1a70491");
            resources.ApplyResources(this.dockPanelBegleittext, "dockPanelBegleittext");
            this.dockPanelBegleittext.Name = "dockPanelBegleittext";
            this.dockPanelBegleittext.OriginalSize = new System.Drawing.Size(941, 264);
            // 
            // controlContainer3
            // 
            this.controlContainer3.Controls.Add(this.groupBoxKopf);
            this.controlContainer3.Controls.Add(this.splitterBegleittext);
            this.controlContainer3.Controls.Add(this.groupBoxFuss);
            resources.ApplyResources(this.controlContainer3, "controlContainer3");
            this.controlContainer3.Name = "controlContainer3";
            // 
            // dockPanelStunden
            // 
            this.dockPanelStunden.Controls.Add(this.controlContainer4);
            this.dockPanelStunden.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelStunden.ID = new System.Guid("5d84ea32-6613-47e2-bec3-d668b3036978");
            resources.ApplyResources(this.dockPanelStunden, "dockPanelStunden");
            this.dockPanelStunden.Name = "dockPanelStunden";
            this.dockPanelStunden.OriginalSize = new System.Drawing.Size(941, 264);
            // 
            // controlContainer4
            // 
            this.controlContainer4.Controls.Add(this.gridControlContainerStunden);
            resources.ApplyResources(this.controlContainer4, "controlContainer4");
            this.controlContainer4.Name = "controlContainer4";
            // 
            // gridControlContainerStunden
            // 
            resources.ApplyResources(this.gridControlContainerStunden, "gridControlContainerStunden");
            this.gridControlContainerStunden.Name = "gridControlContainerStunden";
            this.gridControlContainerStunden.RebuildAbrechnungsartenListeAktiv = true;
            // 
            // dockPanelDokumente
            // 
            this.dockPanelDokumente.Controls.Add(this.controlContainer2);
            this.dockPanelDokumente.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelDokumente.FloatVertical = true;
            this.dockPanelDokumente.ID = new System.Guid("2564d7ca-c6e4-4075-8875-9f9098e937ef");
            resources.ApplyResources(this.dockPanelDokumente, "dockPanelDokumente");
            this.dockPanelDokumente.Name = "dockPanelDokumente";
            this.dockPanelDokumente.OriginalSize = new System.Drawing.Size(941, 264);
            // 
            // controlContainer2
            // 
            this.controlContainer2.Controls.Add(this.basislisteDokumente);
            resources.ApplyResources(this.controlContainer2, "controlContainer2");
            this.controlContainer2.Name = "controlContainer2";
            // 
            // basislisteDokumente
            // 
            resources.ApplyResources(this.basislisteDokumente, "basislisteDokumente");
            this.basislisteDokumente.Name = "basislisteDokumente";
            this.basislisteDokumente.ReadOnly = true;
            // 
            // panelParameter
            // 
            this.panelParameter.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.panelParameter.Appearance.Options.UseBackColor = true;
            resources.ApplyResources(this.panelParameter, "panelParameter");
            this.panelParameter.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.panelParameter.Controls.Add(this.tableLayoutPanel43);
            this.panelParameter.Name = "panelParameter";
            // 
            // tableLayoutPanel43
            // 
            resources.ApplyResources(this.tableLayoutPanel43, "tableLayoutPanel43");
            this.tableLayoutPanel43.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel43.Controls.Add(this.simpleButtonAnsatzDuplizieren, 7, 0);
            this.tableLayoutPanel43.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel43.Controls.Add(this.comboBoxAnsatz, 3, 0);
            this.tableLayoutPanel43.Controls.Add(this.comboboxAuftrag, 1, 0);
            this.tableLayoutPanel43.Controls.Add(this.labelAnsatzNr, 2, 0);
            this.tableLayoutPanel43.Controls.Add(this.popupContainerEditAddAnsatzvorlagen, 4, 0);
            this.tableLayoutPanel43.Controls.Add(this.simpleButtonGaebImport, 5, 0);
            this.tableLayoutPanel43.Controls.Add(this.simpleButtonGaebExport, 6, 0);
            this.tableLayoutPanel43.Controls.Add(this.pictureEditKostatWebSent, 15, 0);
            this.tableLayoutPanel43.Controls.Add(this.simpleButtonKostatWebFehler, 14, 0);
            this.tableLayoutPanel43.Controls.Add(this.simpleButtonKostat, 13, 0);
            this.tableLayoutPanel43.Controls.Add(this.simpleButtonDialogeTesten, 12, 0);
            this.tableLayoutPanel43.Controls.Add(this.simpleButtonAlleAnsatzdatenPrüfen, 11, 0);
            this.tableLayoutPanel43.Controls.Add(this.simpleButtonAnsatzPrüfen, 10, 0);
            this.tableLayoutPanel43.Controls.Add(this.simpleButtonAnsatzLaden, 9, 0);
            this.tableLayoutPanel43.Controls.Add(this.simpleButtonAnsatzSpeichern, 8, 0);
            this.tableLayoutPanel43.Name = "tableLayoutPanel43";
            // 
            // simpleButtonAnsatzDuplizieren
            // 
            resources.ApplyResources(this.simpleButtonAnsatzDuplizieren, "simpleButtonAnsatzDuplizieren");
            this.simpleButtonAnsatzDuplizieren.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonAnsatzDuplizieren.ImageOptions.Image")));
            this.simpleButtonAnsatzDuplizieren.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.simpleButtonAnsatzDuplizieren.Name = "simpleButtonAnsatzDuplizieren";
            // 
            // label1
            // 
            this.label1.Appearance.ForeColor = System.Drawing.Color.White;
            this.label1.Appearance.Options.UseForeColor = true;
            this.label1.Appearance.Options.UseTextOptions = true;
            this.label1.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.label1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBoxAnsatz
            // 
            resources.ApplyResources(this.comboBoxAnsatz, "comboBoxAnsatz");
            this.comboBoxAnsatz.AuftragCombobox = this.comboboxAuftrag;
            this.comboBoxAnsatz.Name = "comboBoxAnsatz";
            // 
            // comboboxAuftrag
            // 
            resources.ApplyResources(this.comboboxAuftrag, "comboboxAuftrag");
            this.comboboxAuftrag.Name = "comboboxAuftrag";
            this.comboboxAuftrag.Leave += new System.EventHandler(this.Auftrag_Leave_LoadAnsatzCombobox);
            // 
            // labelAnsatzNr
            // 
            this.labelAnsatzNr.Appearance.ForeColor = System.Drawing.Color.White;
            this.labelAnsatzNr.Appearance.Options.UseForeColor = true;
            this.labelAnsatzNr.Appearance.Options.UseTextOptions = true;
            this.labelAnsatzNr.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelAnsatzNr.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.labelAnsatzNr, "labelAnsatzNr");
            this.labelAnsatzNr.Name = "labelAnsatzNr";
            // 
            // popupContainerEditAddAnsatzvorlagen
            // 
            resources.ApplyResources(this.popupContainerEditAddAnsatzvorlagen, "popupContainerEditAddAnsatzvorlagen");
            this.popupContainerEditAddAnsatzvorlagen.Name = "popupContainerEditAddAnsatzvorlagen";
            resources.ApplyResources(serializableAppearanceObject8, "editorButtonImageOptions2");
            this.popupContainerEditAddAnsatzvorlagen.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("popupContainerEditAddAnsatzvorlagen.Properties.Buttons"))), resources.GetString("popupContainerEditAddAnsatzvorlagen.Properties.Buttons1"), ((int)(resources.GetObject("popupContainerEditAddAnsatzvorlagen.Properties.Buttons2"))), ((bool)(resources.GetObject("popupContainerEditAddAnsatzvorlagen.Properties.Buttons3"))), ((bool)(resources.GetObject("popupContainerEditAddAnsatzvorlagen.Properties.Buttons4"))), ((bool)(resources.GetObject("popupContainerEditAddAnsatzvorlagen.Properties.Buttons5"))), serializableAppearanceObject8, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, resources.GetString("popupContainerEditAddAnsatzvorlagen.Properties.Buttons6"), resources.GetObject("popupContainerEditAddAnsatzvorlagen.Properties.Buttons7"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("popupContainerEditAddAnsatzvorlagen.Properties.Buttons8"))), ((DevExpress.Utils.ToolTipAnchor)(resources.GetObject("popupContainerEditAddAnsatzvorlagen.Properties.Buttons9"))))});
            this.popupContainerEditAddAnsatzvorlagen.Properties.CloseOnLostFocus = false;
            this.popupContainerEditAddAnsatzvorlagen.Properties.CloseOnOuterMouseClick = false;
            this.popupContainerEditAddAnsatzvorlagen.Properties.PopupControl = this.popupContainerControlAnsatzvorlagen;
            this.popupContainerEditAddAnsatzvorlagen.Properties.ShowPopupCloseButton = false;
            this.popupContainerEditAddAnsatzvorlagen.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            // 
            // popupContainerControlAnsatzvorlagen
            // 
            this.popupContainerControlAnsatzvorlagen.Controls.Add(this.addAnsatzvorlageControl1);
            resources.ApplyResources(this.popupContainerControlAnsatzvorlagen, "popupContainerControlAnsatzvorlagen");
            this.popupContainerControlAnsatzvorlagen.Name = "popupContainerControlAnsatzvorlagen";
            // 
            // addAnsatzvorlageControl1
            // 
            resources.ApplyResources(this.addAnsatzvorlageControl1, "addAnsatzvorlageControl1");
            this.addAnsatzvorlageControl1.Name = "addAnsatzvorlageControl1";
            // 
            // simpleButtonGaebImport
            // 
            resources.ApplyResources(this.simpleButtonGaebImport, "simpleButtonGaebImport");
            this.simpleButtonGaebImport.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("simpleButtonGaebImport.ImageOptions.SvgImage")));
            this.simpleButtonGaebImport.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.simpleButtonGaebImport.Name = "simpleButtonGaebImport";
            // 
            // simpleButtonGaebExport
            // 
            resources.ApplyResources(this.simpleButtonGaebExport, "simpleButtonGaebExport");
            this.simpleButtonGaebExport.ImageOptions.SvgImage = ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("simpleButtonGaebExport.ImageOptions.SvgImage")));
            this.simpleButtonGaebExport.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.simpleButtonGaebExport.Name = "simpleButtonGaebExport";
            // 
            // pictureEditKostatWebSent
            // 
            resources.ApplyResources(this.pictureEditKostatWebSent, "pictureEditKostatWebSent");
            this.pictureEditKostatWebSent.Name = "pictureEditKostatWebSent";
            this.pictureEditKostatWebSent.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            // 
            // simpleButtonKostatWebFehler
            // 
            resources.ApplyResources(this.simpleButtonKostatWebFehler, "simpleButtonKostatWebFehler");
            this.simpleButtonKostatWebFehler.Name = "simpleButtonKostatWebFehler";
            // 
            // simpleButtonKostat
            // 
            resources.ApplyResources(this.simpleButtonKostat, "simpleButtonKostat");
            this.simpleButtonKostat.Name = "simpleButtonKostat";
            // 
            // simpleButtonDialogeTesten
            // 
            resources.ApplyResources(this.simpleButtonDialogeTesten, "simpleButtonDialogeTesten");
            this.simpleButtonDialogeTesten.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonDialogeTesten.ImageOptions.Image")));
            this.simpleButtonDialogeTesten.Name = "simpleButtonDialogeTesten";
            // 
            // simpleButtonAlleAnsatzdatenPrüfen
            // 
            resources.ApplyResources(this.simpleButtonAlleAnsatzdatenPrüfen, "simpleButtonAlleAnsatzdatenPrüfen");
            this.simpleButtonAlleAnsatzdatenPrüfen.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonAlleAnsatzdatenPrüfen.ImageOptions.Image")));
            this.simpleButtonAlleAnsatzdatenPrüfen.Name = "simpleButtonAlleAnsatzdatenPrüfen";
            // 
            // simpleButtonAnsatzPrüfen
            // 
            resources.ApplyResources(this.simpleButtonAnsatzPrüfen, "simpleButtonAnsatzPrüfen");
            this.simpleButtonAnsatzPrüfen.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonAnsatzPrüfen.ImageOptions.Image")));
            this.simpleButtonAnsatzPrüfen.Name = "simpleButtonAnsatzPrüfen";
            // 
            // simpleButtonAnsatzLaden
            // 
            resources.ApplyResources(this.simpleButtonAnsatzLaden, "simpleButtonAnsatzLaden");
            this.simpleButtonAnsatzLaden.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonAnsatzLaden.ImageOptions.Image")));
            this.simpleButtonAnsatzLaden.Name = "simpleButtonAnsatzLaden";
            // 
            // simpleButtonAnsatzSpeichern
            // 
            resources.ApplyResources(this.simpleButtonAnsatzSpeichern, "simpleButtonAnsatzSpeichern");
            this.simpleButtonAnsatzSpeichern.AutoWidthInLayoutControl = true;
            this.simpleButtonAnsatzSpeichern.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("simpleButtonAnsatzSpeichern.ImageOptions.Image")));
            this.simpleButtonAnsatzSpeichern.Name = "simpleButtonAnsatzSpeichern";
            // 
            // dockPanelKeyboardNavigator1
            // 
            this.dockPanelKeyboardNavigator1.DockManager = this.dockManager1;
            // 
            // panelInfo
            // 
            this.panelInfo.Controls.Add(this.labelInfo);
            resources.ApplyResources(this.panelInfo, "panelInfo");
            this.panelInfo.Name = "panelInfo";
            // 
            // labelInfo
            // 
            this.labelInfo.Appearance.Options.UseTextOptions = true;
            this.labelInfo.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.labelInfo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.labelInfo.ContextMenuStrip = this.contextMenuStripInfo;
            resources.ApplyResources(this.labelInfo, "labelInfo");
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.labelInfo_MouseClick);
            this.labelInfo.MouseLeave += new System.EventHandler(this.labelInfo_MouseLeave);
            this.labelInfo.MouseHover += new System.EventHandler(this.labelInfo_MouseHover);
            // 
            // contextMenuStripInfo
            // 
            this.contextMenuStripInfo.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStripInfo.Name = "contextMenuStripInfo";
            this.contextMenuStripInfo.ShowImageMargin = false;
            resources.ApplyResources(this.contextMenuStripInfo, "contextMenuStripInfo");
            // 
            // lizenzControllerExtender1
            // 
            this.lizenzControllerExtender1.ActiveControl = this;
            this.lizenzControllerExtender1.ShowTooltip = true;
            // 
            // abrechnungsartenListe
            // 
            resources.ApplyResources(this.abrechnungsartenListe, "abrechnungsartenListe");
            this.abrechnungsartenListe.EnableAnsichten = false;
            this.abrechnungsartenListe.HelpAnchorName = "Leistungsübersichtstabelle";
            this.abrechnungsartenListe.HelpName = null;
            this.abrechnungsartenListe.Name = "abrechnungsartenListe";
            this.abrechnungsartenListe.ReadOnly = true;
            this.abrechnungsartenListe.AbrechnungSelected += new System.EventHandler(this.abrechnungsartenListe_AbrechnungsartSelected);
            this.abrechnungsartenListe.AufteilungSelected += new System.EventHandler(this.abrechnungsartenListe_AufteilungSelected);
            this.abrechnungsartenListe.RabattSelected += new System.EventHandler(this.abrechnungsartenListe_RabattSelected);
            // 
            // tableLayoutPanel44
            // 
            resources.ApplyResources(this.tableLayoutPanel44, "tableLayoutPanel44");
            this.tableLayoutPanel44.Name = "tableLayoutPanel44";
            // 
            // checkedListBoxControlGEOgrafObjekte
            // 
            this.checkedListBoxControlGEOgrafObjekte.CheckOnClick = true;
            resources.ApplyResources(this.checkedListBoxControlGEOgrafObjekte, "checkedListBoxControlGEOgrafObjekte");
            this.checkedListBoxControlGEOgrafObjekte.Name = "checkedListBoxControlGEOgrafObjekte";
            // 
            // buttonGEOgrafObjekteEinfügen
            // 
            resources.ApplyResources(this.buttonGEOgrafObjekteEinfügen, "buttonGEOgrafObjekteEinfügen");
            this.buttonGEOgrafObjekteEinfügen.Name = "buttonGEOgrafObjekteEinfügen";
            this.buttonGEOgrafObjekteEinfügen.Click += new System.EventHandler(this.buttonGEOgrafObjekteEinfügen_Click);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            this.label8.StyleController = this.layoutControlAusgabe;
            // 
            // autoGridColumnInitializerLeistungsAuswahl
            // 
            this.autoGridColumnInitializerLeistungsAuswahl.GridControl = this.gridControlLeistungsAuswahl;
            // 
            // comboBoxKostenträger
            // 
            this.comboBoxKostenträger.AuftragsID = 0;
            this.lateDataBindProvider.SetControlPropertyName(this.comboBoxKostenträger, "SelectedValue");
            this.validateExtender.SetEmptyAllowed(this.comboBoxKostenträger, true);
            this.comboBoxKostenträger.HideContextMenuHistory = true;
            resources.ApplyResources(this.comboBoxKostenträger, "comboBoxKostenträger");
            this.comboBoxKostenträger.Name = "comboBoxKostenträger";
            this.lateDataBindProvider.SetObjectPropertyName(this.comboBoxKostenträger, "Adresse");
            this.comboBoxKostenträger.KostenträgerItemsChanged += new System.EventHandler(this.comboBoxKostenträger_KostenträgerItemsChanged);
            this.comboBoxKostenträger.SelectedIndexChanged += new System.EventHandler(this.comboBoxKostenträger_SelectedIndexChanged);
            // 
            // autoGridColumnInitializerFavorit
            // 
            this.autoGridColumnInitializerFavorit.GridControl = this.gridControlFavoriten;
            // 
            // GBAbrechnungsmodule
            // 
            this.Controls.Add(this.popupContainerControlAnsatzvorlagen);
            this.Controls.Add(this.panelParameter);
            this.Controls.Add(this.abrechnungsartenListe);
            this.Controls.Add(this.panelInfo);
            this.Controls.Add(this.panelContainer3);
            this.Controls.Add(this.panelContainer2);
            this.Controls.Add(this.hideContainerLeft);
            this.Name = "GBAbrechnungsmodule";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit12.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlAusgabe)).EndInit();
            this.layoutControlAusgabe.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageComboBoxEditUmsatzsteuer.Properties)).EndInit();
            this.contextMenuStripAusgabe.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxUst.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAusgabe)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemMitUst)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKostenträgerLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKostenträger)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKostenträgerChange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKostenträgerReload)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemUstSatz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxKopf)).EndInit();
            this.groupBoxKopf.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxFuss)).EndInit();
            this.groupBoxFuss.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            this.hideContainerLeft.ResumeLayout(false);
            this.dockPanelEigenschaften.ResumeLayout(false);
            this.controlContainer6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControlEigenschaften)).EndInit();
            this.panelContainer2.ResumeLayout(false);
            this.panelContainer1.ResumeLayout(false);
            this.dockPanel1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlLeistungsAuswahl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.leistungBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewLeistungen)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.dockPanelFavoriten.ResumeLayout(false);
            this.dockPanel2_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlFavoriten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.artikelstammLabelBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.dockPanelXRechnung.ResumeLayout(false);
            this.controlContainer7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
            this.layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControlXRechnung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.dockPanelAusgabe.ResumeLayout(false);
            this.dockPanel3_Container.ResumeLayout(false);
            this.xtraScrollableControl2.ResumeLayout(false);
            this.panelContainer3.ResumeLayout(false);
            this.dockPanelNebenkosten.ResumeLayout(false);
            this.controlContainer5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditSortierung.Properties)).EndInit();
            this.dockPanelVoransicht.ResumeLayout(false);
            this.dockPanelBegleittext.ResumeLayout(false);
            this.controlContainer3.ResumeLayout(false);
            this.dockPanelStunden.ResumeLayout(false);
            this.controlContainer4.ResumeLayout(false);
            this.dockPanelDokumente.ResumeLayout(false);
            this.controlContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelParameter)).EndInit();
            this.panelParameter.ResumeLayout(false);
            this.panelParameter.PerformLayout();
            this.tableLayoutPanel43.ResumeLayout(false);
            this.tableLayoutPanel43.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerEditAddAnsatzvorlagen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupContainerControlAnsatzvorlagen)).EndInit();
            this.popupContainerControlAnsatzvorlagen.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureEditKostatWebSent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelInfo)).EndInit();
            this.panelInfo.ResumeLayout(false);
            this.panelInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkedListBoxControlGEOgrafObjekte)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private VELVORA.Core.Forms.Controls.ValidateExtender validateExtender;
		private VELVORA.Core.Forms.Components.LateDataBindProvider lateDataBindProvider;

        private GBGroupBox groupBoxKopf;
        private GBGroupBox groupBoxFuss;
        private VELVORA.Core.Forms.Controls.GBSplitter splitterBegleittext;
        private VELVORA.Core.Forms.Controls.GBCheckBox checkBoxUst;
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        private DevExpress.XtraBars.Docking.DockPanel panelContainer2;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelVoransicht;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelAusgabe;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel3_Container;
        private DevExpress.XtraEditors.XtraScrollableControl xtraScrollableControl2;
        private DevExpress.XtraBars.Docking.DockPanel panelContainer3;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelNebenkosten;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer5;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.CheckEdit checkEditSortierung;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer3;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelStunden;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer4;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelDokumente;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer2;
        private GBBasisListe basislisteDokumente;
        private VELVORA.Core.Forms.GBPanel panelParameter;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel43;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAlleAnsatzdatenPrüfen;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAnsatzPrüfen;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAnsatzLaden;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAnsatzSpeichern;
        private GBLabel labelAnsatzNr;
        private DockPanelKeyboardNavigator dockPanelKeyboardNavigator1;
        private VELVORA.Core.Forms.GBPanel panelInfo;
        private GBLabel labelInfo;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripInfo;
        private Components.LizenzControllerExtender lizenzControllerExtender1;
        private DevExpress.XtraBars.Docking.AutoHideContainer hideContainerLeft;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelEigenschaften;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer6;
        private VELVORA.GEObüro.Abrechnungsmodule.Forms.AbrechnungsmodulPropertyGridControl propertyGridControlEigenschaften;
        private DevExpress.XtraBars.Docking.DockPanel panelContainer1;
        private DevExpress.XtraBars.Docking.DockPanel dockPanel1;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel1_Container;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelFavoriten;
        private DevExpress.XtraBars.Docking.ControlContainer dockPanel2_Container;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelXRechnung;
        private DevExpress.XtraBars.Docking.ControlContainer controlContainer7;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraGrid.GridControl gridControlLeistungsAuswahl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewLeistungen;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraGrid.Columns.GridColumn colVerzeichnis;
        private DevExpress.XtraGrid.Columns.GridColumn colRechnungsmodulId;
        private DevExpress.XtraGrid.Columns.GridColumn colArtikelstammId;
        private System.Windows.Forms.BindingSource leistungBindingSource;
        private DevExpress.XtraEditors.PopupContainerEdit popupContainerEditAddAnsatzvorlagen;
        private DevExpress.XtraEditors.PopupContainerControl popupContainerControlAnsatzvorlagen;
        private VELVORA.GEObüro.Abrechnungsmodule.Forms.AddAnsatzvorlageControl addAnsatzvorlageControl1;
        private DevExpress.XtraGrid.GridControl gridControlFavoriten;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn colArtikelstammId1;
        private System.Windows.Forms.BindingSource artikelstammLabelBindingSource;
        private VELVORA.Core.Forms.Editors.EditorWrapperControl editorWrapperControlFavoritArtikelLabel;
        private DevExpress.XtraLayout.LayoutControl layoutControl2;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private CustomPropertyGridControl propertyGridControlXRechnung;
        private VELVORA.GEObüro.Abrechnungsmodule.Base.AbrechnungsartenListe abrechnungsartenListe;
        private VELVORA.Core.Forms.Html.HtmlEditControl htmlDesignerKopf;
        private VELVORA.Core.Forms.Html.HtmlEditControl htmlDesignerFuss;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel44;
		private DevExpress.XtraEditors.CheckedListBoxControl checkedListBoxControlGEOgrafObjekte;
		private GBLabel label8;
		private DevExpress.XtraLayout.LayoutControl layoutControlAusgabe;
		private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
		private GBComboBoxRechnungsdaten comboBoxAnsatz;
        private GBComboBoxAuftrag comboboxAuftrag;
        private XtraGrid.AutoGridColumnInitializer autoGridColumnInitializerLeistungsAuswahl;
		private DevExpress.XtraEditors.SimpleButton buttonGEOgrafObjekteEinfügen;
		private DevExpress.XtraEditors.ImageComboBoxEdit imageComboBoxEditUmsatzsteuer;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItemUstSatz;
        private DevExpress.XtraEditors.SimpleButton simpleButtonAnsatzDuplizieren;
        private GBLabel label1;
        private GBComboBoxRechnungsAusgabe comboBoxAusgabe;
        private DevExpress.XtraEditors.SimpleButton simpleButtonGaebImport;
        private DevExpress.XtraEditors.SimpleButton simpleButtonGaebExport;
        private DevExpress.XtraEditors.SimpleButton simpleButtonDialogeTesten;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAusgabe;
        private DevExpress.XtraBars.BarButtonItem barButtonItemOrdner;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripAusgabe;
        private System.Windows.Forms.ToolStripMenuItem htmlVorlageBearbeitenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rtfVorlageBearbeitenToolStripMenuItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit12;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem alsStandardwertFestlegenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem standardwerLöschenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cSSDateiBearbeitenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem layoutBearbeitenToolStripMenuItem;
        private DevExpress.XtraEditors.PictureEdit pictureEditKostatWebSent;
        private DevExpress.XtraEditors.SimpleButton simpleButtonKostat;
        private DevExpress.XtraEditors.SimpleButton simpleButtonKostatWebFehler;
        private VELVORA.GEObüro.Abrechnungsmodule.Forms.RechnungsdatenGridControlContainer gridControlContainerNebenkosten;
        private VELVORA.GEObüro.Abrechnungsmodule.Forms.RechnungsdatenGridControlContainer gridControlContainerStunden;
        private GBComboBoxKostenträger comboBoxKostenträger;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemKostenträger;
        private DevExpress.XtraEditors.SimpleButton simpleButtonKtReload;
        private DevExpress.XtraEditors.SimpleButton simpleButtonKtChange;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemKostenträgerChange;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemKostenträgerReload;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemMitUst;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemKostenträgerLabel;
        private XtraGrid.AutoGridColumnInitializer autoGridColumnInitializerFavorit;
        private DevExpress.XtraBars.Docking.DockPanel dockPanelBegleittext;
    }
}

#pragma warning restore 1591
