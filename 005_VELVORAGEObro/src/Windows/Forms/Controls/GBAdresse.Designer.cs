namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    partial class GBAdresse
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBAdresse));
            this.imageListKommunikationTyp = new System.Windows.Forms.ImageList(this.components);
            this.adressTree = new VELVORA.GEObüro.Windows.Forms.Controls.GBAdressTree();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.layoutControl6 = new DevExpress.XtraLayout.LayoutControl();
            this.GebDatum = new VELVORA.Core.Forms.GBDateTimePicker();
            this.textEditGeburtsName = new DevExpress.XtraEditors.TextEdit();
            this.textEditGeburtsOrt = new DevExpress.XtraEditors.TextEdit();
            this.textEditKontoNummer = new DevExpress.XtraEditors.TextEdit();
            this.editorWrapperControlBlz = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.buttonIban = new VELVORA.Core.Forms.Controls.GBButton();
            this.SepaSignature = new VELVORA.Core.Forms.GBDateTimePicker();
            this.B2B = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.textEditKundenNummer = new DevExpress.XtraEditors.TextEdit();
            this.editorWrapperControlDebitorenKonto = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.textEdiKreditrahmen = new DevExpress.XtraEditors.TextEdit();
            this.editorWrapperControlStundensatz = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.editorWrapperControlKreditorenKonto = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.memoEditBemerkung = new DevExpress.XtraEditors.MemoEdit();
            this.layoutControlGroup12 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroup5 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup13 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem47 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup7 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem9 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup14 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem14 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup15 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem24 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup9 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.gbCheckBox1 = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.panel1 = new VELVORA.Core.Forms.GBPanel();
            this.panel2 = new DevExpress.XtraEditors.XtraUserControl();
            this.panelControl3 = new VELVORA.Core.Forms.GBPanel();
            this.layoutControl4 = new DevExpress.XtraLayout.LayoutControl();
            this.simpleButtonAnonymisieren = new DevExpress.XtraEditors.SimpleButton();
            this.textEditZusatz = new DevExpress.XtraEditors.TextEdit();
            this.editorWrapperControlBundesland = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.editorWrapperControlLand = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.editorWrapperControlPAnrede2 = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.editorWrapperControlPAnrede = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.editorWrapperControlTitel2 = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.editorWrapperControlTitel = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.editorWrapperControlVorlage = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.editorWrapperControlFunktion = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.memoEditBriefanrede = new DevExpress.XtraEditors.MemoEdit();
            this.textEditPostfachOrt = new DevExpress.XtraEditors.TextEdit();
            this.textEditPostfachPlz = new DevExpress.XtraEditors.TextEdit();
            this.textEditPostfach = new DevExpress.XtraEditors.TextEdit();
            this.textEditOrt = new DevExpress.XtraEditors.TextEdit();
            this.textEditPlz = new DevExpress.XtraEditors.TextEdit();
            this.textEditHausnr = new DevExpress.XtraEditors.TextEdit();
            this.textEditStraße = new DevExpress.XtraEditors.TextEdit();
            this.buttonEditNachname2 = new DevExpress.XtraEditors.ButtonEdit();
            this.textEditVorname2 = new DevExpress.XtraEditors.TextEdit();
            this.buttonEditNachname = new DevExpress.XtraEditors.ButtonEdit();
            this.textEditVorname = new DevExpress.XtraEditors.TextEdit();
            this.textEditAbteilung = new DevExpress.XtraEditors.TextEdit();
            this.memoEditFirma = new DevExpress.XtraEditors.MemoEdit();
            this.textEditAnrede = new DevExpress.XtraEditors.TextEdit();
            this.textEditKurzname = new DevExpress.XtraEditors.TextEdit();
            this.buttonTelefonbuchSuche = new DevExpress.XtraEditors.SimpleButton();
            this.checkButtonPostfach = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonLand = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonFunktion = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonAbteilung = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonPerson2 = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonFirma = new DevExpress.XtraEditors.CheckButton();
            this.checkButtonAnrede = new DevExpress.XtraEditors.CheckButton();
            this.btnPLZCheck = new VELVORA.Core.Forms.PLZDropDownButton();
            this.btnPostfachPLZ = new VELVORA.Core.Forms.PLZDropDownButton();
            this.googleDropDownButton1 = new VELVORA.Core.Forms.GoogleDropDownButton();
            this.layoutControlItem44 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup4 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroupPerson2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem33 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem32 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem31 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem30 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupOrt = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem38 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem41 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem45 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupLand = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem35 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemBundesland = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupPostfach = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem51 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem43 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem46 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem48 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupPerson = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem29 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemTitel = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem36 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup6 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemAnredeCheck = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem25 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem26 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem27 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem28 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem34 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem39 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem40 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemKurzname = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemAnrede = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemFirma = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemAbteilung = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroupStraße = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem37 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemHausnr = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem42 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemBriefanrede = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemFunktion = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemKonfiguration = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemZusatz = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem49 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.panelContainer2 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelKontaktdaten = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelKontaktdaten_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.layoutControl7 = new DevExpress.XtraLayout.LayoutControl();
            this.gridControlKontaktdaten = new DevExpress.XtraGrid.GridControl();
            this.gridViewKontaktdaten = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnKommunikationTyp = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnKommunikationWert = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnKommunikationHinweise = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSortierung = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnKommunikationAdresse = new DevExpress.XtraGrid.Columns.GridColumn();
            this.layoutControlGroup8 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem50 = new DevExpress.XtraLayout.LayoutControlItem();
            this.dockPanel1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.layoutControl5 = new DevExpress.XtraLayout.LayoutControl();
            this.propertyGridControlXRechnung = new VELVORA.GEObüro.Windows.Forms.Controls.CustomPropertyGridControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem61 = new DevExpress.XtraLayout.LayoutControlItem();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelNotizen = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer3 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.Notizen = new VELVORA.Core.Forms.GBRtfTextBox();
            this.dockPanelAdresseUserdaten = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer4 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.AdresseUserdaten = new VELVORA.GEObüro.Windows.Forms.Controls.GBAdresseUserdaten();
            this.dockPanelInfos = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer2 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.layoutControl2 = new DevExpress.XtraLayout.LayoutControl();
            this.editorWrapperControlAnonymisiertDurch = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.Datum_anonymisiert = new DevExpress.XtraEditors.TextEdit();
            this.editorWrapperControlBenutzerGeändert = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.editorWrapperControlBenutzerAngelegt = new VELVORA.Core.Forms.Editors.EditorWrapperControl();
            this.Datum_geändert = new DevExpress.XtraEditors.TextEdit();
            this.Datum_angelegt = new DevExpress.XtraEditors.TextEdit();
            this.Datum_archiviert = new DevExpress.XtraEditors.TextEdit();
            this.dauernd = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.Archiviert = new VELVORA.Core.Forms.Controls.GBCheckBox();
            this.layoutControlGroup2 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem10 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItemAnonymisiertAm = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemAnonymisiertDurch = new DevExpress.XtraLayout.LayoutControlItem();
            this.groupInfo = new VELVORA.GEObüro.Windows.Forms.Controls.GBGroupBox();
            this.layoutControl3 = new DevExpress.XtraLayout.LayoutControl();
            this.AnzAufträge = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.AnzRechnungen = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.layoutControlGroup3 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem22 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem23 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tab = new DevExpress.XtraLayout.TabbedControlGroup();
            this.Adresse = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.Extras = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem63 = new DevExpress.XtraLayout.LayoutControlItem();
            this.Vorgang = new DevExpress.XtraLayout.LayoutControlGroup();
            this.AuftragAdresse = new DevExpress.XtraLayout.LayoutControlGroup();
            this.AdresseAdressliste = new DevExpress.XtraLayout.LayoutControlGroup();
            this.AuftragGemarkung = new DevExpress.XtraLayout.LayoutControlGroup();
            this.Umsätze = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemZusammenfassung = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem60 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.menuPLZAutomatik = new System.Windows.Forms.MenuItem();
            this.dockManager = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.contextMenuStripPlzCheck = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pLZAutomatikToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dockPanelKeyboardNavigator1 = new DockPanelKeyboardNavigator();
            this.controlPathProvider1 = new VELVORA.GEObüro.Forms.Settings.ControlPathProvider(this.components);
            this.autoGridColumnInitializerKommunikation = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
            this.popupMenu1 = new DevExpress.XtraBars.PopupMenu(this.components);
            this.barButtonItemTelephone = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemHandy = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemFax = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemEmail = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemInternet = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemStandard = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItemLöschen = new DevExpress.XtraBars.BarButtonItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.behaviorManagerDragDrop = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.dragDropEventsKontaktdaten = new DevExpress.Utils.DragDrop.DragDropEvents(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl6)).BeginInit();
            this.layoutControl6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditGeburtsName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditGeburtsOrt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditKontoNummer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.B2B.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditKundenNummer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdiKreditrahmen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditBemerkung.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem47)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCheckBox1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).BeginInit();
            this.panelControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl4)).BeginInit();
            this.layoutControl4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditZusatz.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditBriefanrede.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPostfachOrt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPostfachPlz.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPostfach.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditOrt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPlz.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditHausnr.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditStraße.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditNachname2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditVorname2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditNachname.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditVorname.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAbteilung.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditFirma.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAnrede.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditKurzname.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem44)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPerson2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupOrt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem38)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem41)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem45)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLand)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBundesland)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPostfach)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem51)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem43)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem46)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem48)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPerson)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTitel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAnredeCheck)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem39)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem40)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKurzname)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAnrede)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFirma)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAbteilung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupStraße)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem37)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemHausnr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem42)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBriefanrede)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFunktion)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKonfiguration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemZusatz)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem49)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
            this.panelContainer2.SuspendLayout();
            this.dockPanelKontaktdaten.SuspendLayout();
            this.dockPanelKontaktdaten_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl7)).BeginInit();
            this.layoutControl7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControlKontaktdaten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewKontaktdaten)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem50)).BeginInit();
            this.dockPanel1.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl5)).BeginInit();
            this.layoutControl5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControlXRechnung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem61)).BeginInit();
            this.controlContainer1.SuspendLayout();
            this.panelContainer1.SuspendLayout();
            this.dockPanelNotizen.SuspendLayout();
            this.controlContainer3.SuspendLayout();
            this.dockPanelAdresseUserdaten.SuspendLayout();
            this.controlContainer4.SuspendLayout();
            this.dockPanelInfos.SuspendLayout();
            this.controlContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).BeginInit();
            this.layoutControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Datum_anonymisiert.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Datum_geändert.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Datum_angelegt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Datum_archiviert.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dauernd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Archiviert.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAnonymisiertAm)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAnonymisiertDurch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupInfo)).BeginInit();
            this.groupInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl3)).BeginInit();
            this.layoutControl3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Adresse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Extras)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem63)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Vorgang)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AuftragAdresse)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AdresseAdressliste)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AuftragGemarkung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Umsätze)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemZusammenfassung)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem60)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).BeginInit();
            this.contextMenuStripPlzCheck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManagerDragDrop)).BeginInit();
            this.SuspendLayout();
            // 
            // imageListKommunikationTyp
            // 
            this.imageListKommunikationTyp.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListKommunikationTyp.ImageStream")));
            this.imageListKommunikationTyp.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListKommunikationTyp.Images.SetKeyName(0, "Telephone_blue_16x16.png");
            this.imageListKommunikationTyp.Images.SetKeyName(1, "Mobile Phone_16x16.png");
            this.imageListKommunikationTyp.Images.SetKeyName(2, "Fax_blue_16x16.png");
            this.imageListKommunikationTyp.Images.SetKeyName(3, "e-mail_16x16.png");
            this.imageListKommunikationTyp.Images.SetKeyName(4, "Internet Link_16x16.png");
            // 
            // adressTree
            // 
            resources.ApplyResources(this.adressTree, "adressTree");
            this.adressTree.HighlightColor = System.Drawing.Color.LightGray;
            this.adressTree.Name = "adressTree";
            this.adressTree.SetFormId = true;
            this.adressTree.TabStop = false;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Controls.Add(this.panelControl1);
            this.layoutControl1.Controls.Add(this.adressTree);
            this.layoutControl1.Controls.Add(this.gbCheckBox1);
            this.layoutControl1.Controls.Add(this.panel1);
            this.layoutControl1.LayoutVersion = "2";
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(795, 376, 683, 956);
            this.layoutControl1.OptionsFocus.AllowFocusControlOnLabelClick = true;
            this.layoutControl1.OptionsFocus.AllowFocusGroups = false;
            this.layoutControl1.OptionsFocus.AllowFocusReadonlyEditors = false;
            this.layoutControl1.OptionsSerialization.DiscardOldItems = true;
            this.layoutControl1.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.layoutControl1.OptionsSerialization.RestoreLayoutItemText = false;
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // panelControl1
            // 
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.Controls.Add(this.layoutControl6);
            this.panelControl1.Name = "panelControl1";
            // 
            // layoutControl6
            // 
            this.layoutControl6.Controls.Add(this.GebDatum);
            this.layoutControl6.Controls.Add(this.textEditGeburtsName);
            this.layoutControl6.Controls.Add(this.textEditGeburtsOrt);
            this.layoutControl6.Controls.Add(this.textEditKontoNummer);
            this.layoutControl6.Controls.Add(this.editorWrapperControlBlz);
            this.layoutControl6.Controls.Add(this.buttonIban);
            this.layoutControl6.Controls.Add(this.SepaSignature);
            this.layoutControl6.Controls.Add(this.B2B);
            this.layoutControl6.Controls.Add(this.textEditKundenNummer);
            this.layoutControl6.Controls.Add(this.editorWrapperControlDebitorenKonto);
            this.layoutControl6.Controls.Add(this.textEdiKreditrahmen);
            this.layoutControl6.Controls.Add(this.editorWrapperControlStundensatz);
            this.layoutControl6.Controls.Add(this.editorWrapperControlKreditorenKonto);
            this.layoutControl6.Controls.Add(this.memoEditBemerkung);
            resources.ApplyResources(this.layoutControl6, "layoutControl6");
            this.layoutControl6.Name = "layoutControl6";
            this.layoutControl6.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1447, 391, 650, 400);
            this.layoutControl6.Root = this.layoutControlGroup12;
            // 
            // GebDatum
            // 
            resources.ApplyResources(this.GebDatum, "GebDatum");
            this.GebDatum.Name = "GebDatum";
            this.GebDatum.StyleController = this.layoutControl6;
            // 
            // textEditGeburtsName
            // 
            resources.ApplyResources(this.textEditGeburtsName, "textEditGeburtsName");
            this.textEditGeburtsName.Name = "textEditGeburtsName";
            this.textEditGeburtsName.StyleController = this.layoutControl6;
            // 
            // textEditGeburtsOrt
            // 
            resources.ApplyResources(this.textEditGeburtsOrt, "textEditGeburtsOrt");
            this.textEditGeburtsOrt.Name = "textEditGeburtsOrt";
            this.textEditGeburtsOrt.StyleController = this.layoutControl6;
            // 
            // textEditKontoNummer
            // 
            resources.ApplyResources(this.textEditKontoNummer, "textEditKontoNummer");
            this.textEditKontoNummer.Name = "textEditKontoNummer";
            this.textEditKontoNummer.StyleController = this.layoutControl6;
            // 
            // editorWrapperControlBlz
            // 
            resources.ApplyResources(this.editorWrapperControlBlz, "editorWrapperControlBlz");
            this.editorWrapperControlBlz.Name = "editorWrapperControlBlz";
            this.editorWrapperControlBlz.ResolveName = "GBBlz";
            // 
            // buttonIban
            // 
            this.buttonIban.Appearance.Options.UseTextOptions = true;
            this.buttonIban.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.buttonIban.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            resources.ApplyResources(this.buttonIban, "buttonIban");
            this.buttonIban.Name = "buttonIban";
            this.buttonIban.StyleController = this.layoutControl6;
            this.buttonIban.UseVisualStyleBackColor = false;
            // 
            // SepaSignature
            // 
            resources.ApplyResources(this.SepaSignature, "SepaSignature");
            this.SepaSignature.Name = "SepaSignature";
            this.SepaSignature.StyleController = this.layoutControl6;
            // 
            // B2B
            // 
            this.B2B.Checked = false;
            resources.ApplyResources(this.B2B, "B2B");
            this.B2B.Name = "B2B";
            this.B2B.Properties.Appearance.Options.UseTextOptions = true;
            this.B2B.Properties.Caption = resources.GetString("B2B.Properties.Caption");
            this.B2B.Properties.ValueGrayed = false;
            this.B2B.StyleController = this.layoutControl6;
            this.B2B.ThreeState = false;
            this.B2B.UseVisualStyleBackColor = false;
            // 
            // textEditKundenNummer
            // 
            resources.ApplyResources(this.textEditKundenNummer, "textEditKundenNummer");
            this.textEditKundenNummer.Name = "textEditKundenNummer";
            this.textEditKundenNummer.StyleController = this.layoutControl6;
            // 
            // editorWrapperControlDebitorenKonto
            // 
            resources.ApplyResources(this.editorWrapperControlDebitorenKonto, "editorWrapperControlDebitorenKonto");
            this.editorWrapperControlDebitorenKonto.Name = "editorWrapperControlDebitorenKonto";
            this.editorWrapperControlDebitorenKonto.ResolveName = "GBKonto";
            // 
            // textEdiKreditrahmen
            // 
            resources.ApplyResources(this.textEdiKreditrahmen, "textEdiKreditrahmen");
            this.textEdiKreditrahmen.Name = "textEdiKreditrahmen";
            this.textEdiKreditrahmen.StyleController = this.layoutControl6;
            // 
            // editorWrapperControlStundensatz
            // 
            resources.ApplyResources(this.editorWrapperControlStundensatz, "editorWrapperControlStundensatz");
            this.editorWrapperControlStundensatz.Name = "editorWrapperControlStundensatz";
            this.editorWrapperControlStundensatz.ResolveName = "GBStundensatz";
            // 
            // editorWrapperControlKreditorenKonto
            // 
            resources.ApplyResources(this.editorWrapperControlKreditorenKonto, "editorWrapperControlKreditorenKonto");
            this.editorWrapperControlKreditorenKonto.Name = "editorWrapperControlKreditorenKonto";
            this.editorWrapperControlKreditorenKonto.ResolveName = "GBKonto";
            // 
            // memoEditBemerkung
            // 
            resources.ApplyResources(this.memoEditBemerkung, "memoEditBemerkung");
            this.memoEditBemerkung.Name = "memoEditBemerkung";
            this.memoEditBemerkung.StyleController = this.layoutControl6;
            // 
            // layoutControlGroup12
            // 
            this.layoutControlGroup12.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup12.GroupBordersVisible = false;
            this.layoutControlGroup12.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup5,
            this.layoutControlGroup13,
            this.layoutControlGroup7,
            this.layoutControlGroup14,
            this.layoutControlGroup9,
            this.emptySpaceItem3,
            this.emptySpaceItem1});
            this.layoutControlGroup12.Name = "Root";
            this.layoutControlGroup12.Size = new System.Drawing.Size(1000, 842);
            this.layoutControlGroup12.TextVisible = false;
            // 
            // layoutControlGroup5
            // 
            this.layoutControlGroup5.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3});
            this.layoutControlGroup5.Location = new System.Drawing.Point(0, 482);
            this.layoutControlGroup5.Name = "layoutControlGroup5";
            this.layoutControlGroup5.Size = new System.Drawing.Size(518, 309);
            resources.ApplyResources(this.layoutControlGroup5, "layoutControlGroup5");
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.memoEditBemerkung;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(494, 264);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlGroup13
            // 
            this.layoutControlGroup13.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4,
            this.layoutControlItem47,
            this.layoutControlItem5});
            this.layoutControlGroup13.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup13.Name = "layoutControlGroup13";
            this.layoutControlGroup13.Size = new System.Drawing.Size(518, 117);
            resources.ApplyResources(this.layoutControlGroup13, "layoutControlGroup13");
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.textEditGeburtsOrt;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(494, 24);
            resources.ApplyResources(this.layoutControlItem4, "layoutControlItem4");
            this.layoutControlItem4.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlItem47
            // 
            this.layoutControlItem47.Control = this.textEditGeburtsName;
            this.layoutControlItem47.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem47.Name = "layoutControlItem47";
            this.layoutControlItem47.Size = new System.Drawing.Size(494, 24);
            resources.ApplyResources(this.layoutControlItem47, "layoutControlItem47");
            this.layoutControlItem47.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.GebDatum;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(494, 24);
            resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlGroup7
            // 
            this.layoutControlGroup7.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem7,
            this.layoutControlItem6,
            this.layoutControlItem8,
            this.layoutControlItem9});
            this.layoutControlGroup7.Location = new System.Drawing.Point(518, 0);
            this.layoutControlGroup7.Name = "layoutControlGroup7";
            this.layoutControlGroup7.Size = new System.Drawing.Size(462, 223);
            resources.ApplyResources(this.layoutControlGroup7, "layoutControlGroup7");
            // 
            // layoutControlItem7
            // 
            this.layoutControlItem7.Control = this.editorWrapperControlKreditorenKonto;
            this.layoutControlItem7.Location = new System.Drawing.Point(0, 94);
            this.layoutControlItem7.Name = "layoutControlItem7";
            this.layoutControlItem7.Size = new System.Drawing.Size(438, 84);
            resources.ApplyResources(this.layoutControlItem7, "layoutControlItem7");
            this.layoutControlItem7.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlItem6
            // 
            this.layoutControlItem6.Control = this.textEdiKreditrahmen;
            this.layoutControlItem6.Location = new System.Drawing.Point(0, 70);
            this.layoutControlItem6.Name = "layoutControlItem6";
            this.layoutControlItem6.Size = new System.Drawing.Size(438, 24);
            resources.ApplyResources(this.layoutControlItem6, "layoutControlItem6");
            this.layoutControlItem6.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlItem8
            // 
            this.layoutControlItem8.Control = this.editorWrapperControlDebitorenKonto;
            this.layoutControlItem8.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem8.Name = "layoutControlItem8";
            this.layoutControlItem8.Size = new System.Drawing.Size(438, 46);
            resources.ApplyResources(this.layoutControlItem8, "layoutControlItem8");
            this.layoutControlItem8.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlItem9
            // 
            this.layoutControlItem9.Control = this.textEditKundenNummer;
            this.layoutControlItem9.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem9.Name = "layoutControlItem9";
            this.layoutControlItem9.Size = new System.Drawing.Size(438, 24);
            resources.ApplyResources(this.layoutControlItem9, "layoutControlItem9");
            this.layoutControlItem9.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlGroup14
            // 
            this.layoutControlGroup14.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem11,
            this.layoutControlItem14,
            this.layoutControlItem12,
            this.layoutControlGroup15});
            this.layoutControlGroup14.Location = new System.Drawing.Point(0, 117);
            this.layoutControlGroup14.Name = "layoutControlGroup14";
            this.layoutControlGroup14.Size = new System.Drawing.Size(518, 365);
            resources.ApplyResources(this.layoutControlGroup14, "layoutControlGroup14");
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.editorWrapperControlBlz;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(494, 201);
            resources.ApplyResources(this.layoutControlItem11, "layoutControlItem11");
            this.layoutControlItem11.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlItem14
            // 
            this.layoutControlItem14.Control = this.textEditKontoNummer;
            this.layoutControlItem14.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem14.Name = "layoutControlItem14";
            this.layoutControlItem14.Size = new System.Drawing.Size(450, 26);
            resources.ApplyResources(this.layoutControlItem14, "layoutControlItem14");
            this.layoutControlItem14.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.Control = this.buttonIban;
            this.layoutControlItem12.Location = new System.Drawing.Point(450, 0);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(44, 26);
            this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem12.TextVisible = false;
            // 
            // layoutControlGroup15
            // 
            this.layoutControlGroup15.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem13,
            this.layoutControlItem24});
            this.layoutControlGroup15.Location = new System.Drawing.Point(0, 227);
            this.layoutControlGroup15.Name = "layoutControlGroup15";
            this.layoutControlGroup15.Size = new System.Drawing.Size(494, 93);
            resources.ApplyResources(this.layoutControlGroup15, "layoutControlGroup15");
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.SepaSignature;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(470, 24);
            resources.ApplyResources(this.layoutControlItem13, "layoutControlItem13");
            this.layoutControlItem13.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlItem24
            // 
            this.layoutControlItem24.Control = this.B2B;
            this.layoutControlItem24.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem24.Name = "layoutControlItem24";
            this.layoutControlItem24.Size = new System.Drawing.Size(470, 24);
            resources.ApplyResources(this.layoutControlItem24, "layoutControlItem24");
            this.layoutControlItem24.TextSize = new System.Drawing.Size(78, 13);
            // 
            // layoutControlGroup9
            // 
            this.layoutControlGroup9.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem21});
            this.layoutControlGroup9.Location = new System.Drawing.Point(518, 223);
            this.layoutControlGroup9.Name = "layoutControlGroup9";
            this.layoutControlGroup9.Size = new System.Drawing.Size(462, 110);
            resources.ApplyResources(this.layoutControlGroup9, "layoutControlGroup9");
            // 
            // layoutControlItem21
            // 
            this.layoutControlItem21.Control = this.editorWrapperControlStundensatz;
            this.layoutControlItem21.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem21.Name = "layoutControlItem21";
            this.layoutControlItem21.Size = new System.Drawing.Size(438, 65);
            resources.ApplyResources(this.layoutControlItem21, "layoutControlItem21");
            this.layoutControlItem21.TextSize = new System.Drawing.Size(78, 13);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 791);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(980, 31);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(518, 333);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(462, 458);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // gbCheckBox1
            // 
            this.gbCheckBox1.AutoSizeInLayoutControl = true;
            this.gbCheckBox1.Checked = false;
            resources.ApplyResources(this.gbCheckBox1, "gbCheckBox1");
            this.gbCheckBox1.Name = "gbCheckBox1";
            this.gbCheckBox1.Properties.Appearance.Options.UseTextOptions = true;
            this.gbCheckBox1.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.gbCheckBox1.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.gbCheckBox1.Properties.Caption = resources.GetString("gbCheckBox1.Properties.Caption");
            this.gbCheckBox1.Properties.ValueGrayed = false;
            this.gbCheckBox1.StyleController = this.layoutControl1;
            this.gbCheckBox1.ThreeState = false;
            this.gbCheckBox1.UseVisualStyleBackColor = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.groupInfo);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panelControl3);
            this.panel2.Controls.Add(this.panelContainer2);
            this.panel2.Controls.Add(this.panelContainer1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panelControl3
            // 
            resources.ApplyResources(this.panelControl3, "panelControl3");
            this.panelControl3.Controls.Add(this.layoutControl4);
            this.panelControl3.Name = "panelControl3";
            // 
            // layoutControl4
            // 
            this.layoutControl4.AllowCustomization = false;
            this.layoutControl4.Controls.Add(this.simpleButtonAnonymisieren);
            this.layoutControl4.Controls.Add(this.textEditZusatz);
            this.layoutControl4.Controls.Add(this.editorWrapperControlBundesland);
            this.layoutControl4.Controls.Add(this.editorWrapperControlLand);
            this.layoutControl4.Controls.Add(this.editorWrapperControlPAnrede2);
            this.layoutControl4.Controls.Add(this.editorWrapperControlPAnrede);
            this.layoutControl4.Controls.Add(this.editorWrapperControlTitel2);
            this.layoutControl4.Controls.Add(this.editorWrapperControlTitel);
            this.layoutControl4.Controls.Add(this.editorWrapperControlVorlage);
            this.layoutControl4.Controls.Add(this.editorWrapperControlFunktion);
            this.layoutControl4.Controls.Add(this.memoEditBriefanrede);
            this.layoutControl4.Controls.Add(this.textEditPostfachOrt);
            this.layoutControl4.Controls.Add(this.textEditPostfachPlz);
            this.layoutControl4.Controls.Add(this.textEditPostfach);
            this.layoutControl4.Controls.Add(this.textEditOrt);
            this.layoutControl4.Controls.Add(this.textEditPlz);
            this.layoutControl4.Controls.Add(this.textEditHausnr);
            this.layoutControl4.Controls.Add(this.textEditStraße);
            this.layoutControl4.Controls.Add(this.buttonEditNachname2);
            this.layoutControl4.Controls.Add(this.textEditVorname2);
            this.layoutControl4.Controls.Add(this.buttonEditNachname);
            this.layoutControl4.Controls.Add(this.textEditVorname);
            this.layoutControl4.Controls.Add(this.textEditAbteilung);
            this.layoutControl4.Controls.Add(this.memoEditFirma);
            this.layoutControl4.Controls.Add(this.textEditAnrede);
            this.layoutControl4.Controls.Add(this.textEditKurzname);
            this.layoutControl4.Controls.Add(this.buttonTelefonbuchSuche);
            this.layoutControl4.Controls.Add(this.checkButtonPostfach);
            this.layoutControl4.Controls.Add(this.checkButtonLand);
            this.layoutControl4.Controls.Add(this.checkButtonFunktion);
            this.layoutControl4.Controls.Add(this.checkButtonAbteilung);
            this.layoutControl4.Controls.Add(this.checkButtonPerson2);
            this.layoutControl4.Controls.Add(this.checkButtonFirma);
            this.layoutControl4.Controls.Add(this.checkButtonAnrede);
            this.layoutControl4.Controls.Add(this.btnPLZCheck);
            this.layoutControl4.Controls.Add(this.btnPostfachPLZ);
            this.layoutControl4.Controls.Add(this.googleDropDownButton1);
            resources.ApplyResources(this.layoutControl4, "layoutControl4");
            this.layoutControl4.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem44});
            this.layoutControl4.Name = "layoutControl4";
            this.layoutControl4.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1659, 131, 580, 1104);
            this.layoutControl4.OptionsFocus.EnableAutoTabOrder = false;
            this.layoutControl4.OptionsSerialization.DiscardOldItems = true;
            this.layoutControl4.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.layoutControl4.OptionsSerialization.RestoreLayoutItemText = false;
            this.layoutControl4.Root = this.layoutControlGroup4;
            // 
            // simpleButtonAnonymisieren
            // 
            this.simpleButtonAnonymisieren.AutoWidthInLayoutControl = true;
            resources.ApplyResources(this.simpleButtonAnonymisieren, "simpleButtonAnonymisieren");
            this.simpleButtonAnonymisieren.Name = "simpleButtonAnonymisieren";
            this.simpleButtonAnonymisieren.StyleController = this.layoutControl4;
            // 
            // textEditZusatz
            // 
            resources.ApplyResources(this.textEditZusatz, "textEditZusatz");
            this.textEditZusatz.Name = "textEditZusatz";
            this.textEditZusatz.StyleController = this.layoutControl4;
            // 
            // editorWrapperControlBundesland
            // 
            this.editorWrapperControlBundesland.IsExecutable = false;
            resources.ApplyResources(this.editorWrapperControlBundesland, "editorWrapperControlBundesland");
            this.editorWrapperControlBundesland.Name = "editorWrapperControlBundesland";
            this.editorWrapperControlBundesland.ResolveName = "GBBundesland";
            // 
            // editorWrapperControlLand
            // 
            resources.ApplyResources(this.editorWrapperControlLand, "editorWrapperControlLand");
            this.editorWrapperControlLand.Name = "editorWrapperControlLand";
            this.editorWrapperControlLand.ResolveName = "GBLand";
            // 
            // editorWrapperControlPAnrede2
            // 
            this.editorWrapperControlPAnrede2.IsExecutable = false;
            resources.ApplyResources(this.editorWrapperControlPAnrede2, "editorWrapperControlPAnrede2");
            this.editorWrapperControlPAnrede2.Name = "editorWrapperControlPAnrede2";
            this.editorWrapperControlPAnrede2.ResolveName = "PAnrede";
            // 
            // editorWrapperControlPAnrede
            // 
            this.editorWrapperControlPAnrede.IsExecutable = false;
            resources.ApplyResources(this.editorWrapperControlPAnrede, "editorWrapperControlPAnrede");
            this.editorWrapperControlPAnrede.Name = "editorWrapperControlPAnrede";
            this.editorWrapperControlPAnrede.ResolveName = "PAnrede";
            // 
            // editorWrapperControlTitel2
            // 
            resources.ApplyResources(this.editorWrapperControlTitel2, "editorWrapperControlTitel2");
            this.editorWrapperControlTitel2.Name = "editorWrapperControlTitel2";
            this.editorWrapperControlTitel2.ResolveName = "GBTitel";
            // 
            // editorWrapperControlTitel
            // 
            resources.ApplyResources(this.editorWrapperControlTitel, "editorWrapperControlTitel");
            this.editorWrapperControlTitel.Name = "editorWrapperControlTitel";
            this.editorWrapperControlTitel.ResolveName = "GBTitel";
            // 
            // editorWrapperControlVorlage
            // 
            this.editorWrapperControlVorlage.IsExecutable = false;
            resources.ApplyResources(this.editorWrapperControlVorlage, "editorWrapperControlVorlage");
            this.editorWrapperControlVorlage.Name = "editorWrapperControlVorlage";
            this.editorWrapperControlVorlage.ResolveName = "GBAdresskonfiguration";
            // 
            // editorWrapperControlFunktion
            // 
            resources.ApplyResources(this.editorWrapperControlFunktion, "editorWrapperControlFunktion");
            this.editorWrapperControlFunktion.Name = "editorWrapperControlFunktion";
            this.editorWrapperControlFunktion.ResolveName = "GBFunktion";
            // 
            // memoEditBriefanrede
            // 
            resources.ApplyResources(this.memoEditBriefanrede, "memoEditBriefanrede");
            this.memoEditBriefanrede.Name = "memoEditBriefanrede";
            this.memoEditBriefanrede.StyleController = this.layoutControl4;
            // 
            // textEditPostfachOrt
            // 
            resources.ApplyResources(this.textEditPostfachOrt, "textEditPostfachOrt");
            this.textEditPostfachOrt.Name = "textEditPostfachOrt";
            this.textEditPostfachOrt.StyleController = this.layoutControl4;
            // 
            // textEditPostfachPlz
            // 
            resources.ApplyResources(this.textEditPostfachPlz, "textEditPostfachPlz");
            this.textEditPostfachPlz.Name = "textEditPostfachPlz";
            this.textEditPostfachPlz.StyleController = this.layoutControl4;
            // 
            // textEditPostfach
            // 
            resources.ApplyResources(this.textEditPostfach, "textEditPostfach");
            this.textEditPostfach.Name = "textEditPostfach";
            this.textEditPostfach.StyleController = this.layoutControl4;
            // 
            // textEditOrt
            // 
            resources.ApplyResources(this.textEditOrt, "textEditOrt");
            this.textEditOrt.Name = "textEditOrt";
            this.textEditOrt.StyleController = this.layoutControl4;
            // 
            // textEditPlz
            // 
            resources.ApplyResources(this.textEditPlz, "textEditPlz");
            this.textEditPlz.Name = "textEditPlz";
            this.textEditPlz.StyleController = this.layoutControl4;
            // 
            // textEditHausnr
            // 
            resources.ApplyResources(this.textEditHausnr, "textEditHausnr");
            this.textEditHausnr.Name = "textEditHausnr";
            this.textEditHausnr.StyleController = this.layoutControl4;
            // 
            // textEditStraße
            // 
            resources.ApplyResources(this.textEditStraße, "textEditStraße");
            this.textEditStraße.Name = "textEditStraße";
            this.textEditStraße.StyleController = this.layoutControl4;
            // 
            // buttonEditNachname2
            // 
            resources.ApplyResources(this.buttonEditNachname2, "buttonEditNachname2");
            this.buttonEditNachname2.Name = "buttonEditNachname2";
            this.buttonEditNachname2.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditNachname2.StyleController = this.layoutControl4;
            // 
            // textEditVorname2
            // 
            resources.ApplyResources(this.textEditVorname2, "textEditVorname2");
            this.textEditVorname2.Name = "textEditVorname2";
            this.textEditVorname2.StyleController = this.layoutControl4;
            // 
            // buttonEditNachname
            // 
            resources.ApplyResources(this.buttonEditNachname, "buttonEditNachname");
            this.buttonEditNachname.Name = "buttonEditNachname";
            this.buttonEditNachname.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.buttonEditNachname.StyleController = this.layoutControl4;
            // 
            // textEditVorname
            // 
            resources.ApplyResources(this.textEditVorname, "textEditVorname");
            this.textEditVorname.Name = "textEditVorname";
            this.textEditVorname.StyleController = this.layoutControl4;
            // 
            // textEditAbteilung
            // 
            resources.ApplyResources(this.textEditAbteilung, "textEditAbteilung");
            this.textEditAbteilung.Name = "textEditAbteilung";
            this.textEditAbteilung.StyleController = this.layoutControl4;
            // 
            // memoEditFirma
            // 
            resources.ApplyResources(this.memoEditFirma, "memoEditFirma");
            this.memoEditFirma.Name = "memoEditFirma";
            this.memoEditFirma.StyleController = this.layoutControl4;
            // 
            // textEditAnrede
            // 
            resources.ApplyResources(this.textEditAnrede, "textEditAnrede");
            this.textEditAnrede.Name = "textEditAnrede";
            this.textEditAnrede.StyleController = this.layoutControl4;
            // 
            // textEditKurzname
            // 
            resources.ApplyResources(this.textEditKurzname, "textEditKurzname");
            this.textEditKurzname.Name = "textEditKurzname";
            this.textEditKurzname.StyleController = this.layoutControl4;
            // 
            // buttonTelefonbuchSuche
            // 
            this.buttonTelefonbuchSuche.AutoWidthInLayoutControl = true;
            resources.ApplyResources(this.buttonTelefonbuchSuche, "buttonTelefonbuchSuche");
            this.buttonTelefonbuchSuche.Name = "buttonTelefonbuchSuche";
            this.buttonTelefonbuchSuche.StyleController = this.layoutControl4;
            // 
            // checkButtonPostfach
            // 
            resources.ApplyResources(this.checkButtonPostfach, "checkButtonPostfach");
            this.checkButtonPostfach.Name = "checkButtonPostfach";
            this.checkButtonPostfach.StyleController = this.layoutControl4;
            this.checkButtonPostfach.TabStop = false;
            // 
            // checkButtonLand
            // 
            resources.ApplyResources(this.checkButtonLand, "checkButtonLand");
            this.checkButtonLand.Name = "checkButtonLand";
            this.checkButtonLand.StyleController = this.layoutControl4;
            this.checkButtonLand.TabStop = false;
            // 
            // checkButtonFunktion
            // 
            resources.ApplyResources(this.checkButtonFunktion, "checkButtonFunktion");
            this.checkButtonFunktion.Name = "checkButtonFunktion";
            this.checkButtonFunktion.StyleController = this.layoutControl4;
            this.checkButtonFunktion.TabStop = false;
            // 
            // checkButtonAbteilung
            // 
            resources.ApplyResources(this.checkButtonAbteilung, "checkButtonAbteilung");
            this.checkButtonAbteilung.Name = "checkButtonAbteilung";
            this.checkButtonAbteilung.StyleController = this.layoutControl4;
            this.checkButtonAbteilung.TabStop = false;
            // 
            // checkButtonPerson2
            // 
            resources.ApplyResources(this.checkButtonPerson2, "checkButtonPerson2");
            this.checkButtonPerson2.Name = "checkButtonPerson2";
            this.checkButtonPerson2.StyleController = this.layoutControl4;
            this.checkButtonPerson2.TabStop = false;
            // 
            // checkButtonFirma
            // 
            resources.ApplyResources(this.checkButtonFirma, "checkButtonFirma");
            this.checkButtonFirma.Name = "checkButtonFirma";
            this.checkButtonFirma.StyleController = this.layoutControl4;
            this.checkButtonFirma.TabStop = false;
            // 
            // checkButtonAnrede
            // 
            resources.ApplyResources(this.checkButtonAnrede, "checkButtonAnrede");
            this.checkButtonAnrede.Name = "checkButtonAnrede";
            this.checkButtonAnrede.StyleController = this.layoutControl4;
            this.checkButtonAnrede.TabStop = false;
            // 
            // btnPLZCheck
            // 
            this.btnPLZCheck.AutomatikAktiv = false;
            this.btnPLZCheck.AutoWidthInLayoutControl = true;
            this.btnPLZCheck.Controller = null;
            this.btnPLZCheck.ImageOptions.ImageIndex = ((int)(resources.GetObject("btnPLZCheck.ImageOptions.ImageIndex")));
            resources.ApplyResources(this.btnPLZCheck, "btnPLZCheck");
            this.btnPLZCheck.Name = "btnPLZCheck";
            this.btnPLZCheck.Settings = VELVORA.Core.Framework.Enums.PlzWithOrt;
            this.btnPLZCheck.StyleController = this.layoutControl4;
            this.btnPLZCheck.TabStop = false;
            this.btnPLZCheck.Click += new System.EventHandler(this.btnPLZCheck_Click);
            // 
            // btnPostfachPLZ
            // 
            this.btnPostfachPLZ.AutomatikAktiv = false;
            this.btnPostfachPLZ.AutoWidthInLayoutControl = true;
            this.btnPostfachPLZ.Controller = null;
            this.btnPostfachPLZ.ImageOptions.ImageIndex = ((int)(resources.GetObject("btnPostfachPLZ.ImageOptions.ImageIndex")));
            resources.ApplyResources(this.btnPostfachPLZ, "btnPostfachPLZ");
            this.btnPostfachPLZ.Name = "btnPostfachPLZ";
            this.btnPostfachPLZ.Settings = VELVORA.Core.Framework.Enums.PlzWithOrt;
            this.btnPostfachPLZ.StyleController = this.layoutControl4;
            this.btnPostfachPLZ.TabStop = false;
            this.btnPostfachPLZ.Click += new System.EventHandler(this.btnPostfachPLZ_Click);
            // 
            // googleDropDownButton1
            // 
            this.googleDropDownButton1.AutoWidthInLayoutControl = true;
            this.googleDropDownButton1.Controller = null;
            this.googleDropDownButton1.ImageOptions.ImageIndex = ((int)(resources.GetObject("googleDropDownButton1.ImageOptions.ImageIndex")));
            resources.ApplyResources(this.googleDropDownButton1, "googleDropDownButton1");
            this.googleDropDownButton1.Name = "googleDropDownButton1";
            this.googleDropDownButton1.Settings = VELVORA.Core.Framework.Enums.Keine;
            this.googleDropDownButton1.StyleController = this.layoutControl4;
            this.googleDropDownButton1.TabStop = false;
            this.googleDropDownButton1.Visualisieren += new System.EventHandler(this.dropDownButton1_Visualisieren);
            this.googleDropDownButton1.CalcRoute += new System.EventHandler(this.dropDownButton1_CalcRoute);
            // 
            // layoutControlItem44
            // 
            resources.ApplyResources(this.layoutControlItem44, "layoutControlItem44");
            this.layoutControlItem44.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem44.Name = "layoutControlItem44";
            this.layoutControlItem44.Size = new System.Drawing.Size(382, 24);
            this.layoutControlItem44.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem44.TextVisible = false;
            // 
            // layoutControlGroup4
            // 
            resources.ApplyResources(this.layoutControlGroup4, "layoutControlGroup4");
            this.layoutControlGroup4.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup4.GroupBordersVisible = false;
            this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroupPerson2,
            this.layoutControlGroupOrt,
            this.layoutControlGroupLand,
            this.layoutControlGroupPostfach,
            this.layoutControlGroupPerson,
            this.layoutControlGroup6,
            this.emptySpaceItem7,
            this.layoutControlItem40,
            this.layoutControlItemKurzname,
            this.layoutControlItemAnrede,
            this.layoutControlItemFirma,
            this.layoutControlItemAbteilung,
            this.layoutControlGroupStraße,
            this.layoutControlItemBriefanrede,
            this.emptySpaceItem9,
            this.layoutControlItemFunktion,
            this.layoutControlItemKonfiguration,
            this.layoutControlItemZusatz,
            this.layoutControlItem49,
            this.emptySpaceItem8});
            this.layoutControlGroup4.Name = "Root";
            this.layoutControlGroup4.Size = new System.Drawing.Size(555, 606);
            this.layoutControlGroup4.TextVisible = false;
            // 
            // layoutControlGroupPerson2
            // 
            resources.ApplyResources(this.layoutControlGroupPerson2, "layoutControlGroupPerson2");
            this.layoutControlGroupPerson2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem33,
            this.layoutControlItem32,
            this.layoutControlItem31,
            this.layoutControlItem30});
            this.layoutControlGroupPerson2.Location = new System.Drawing.Point(75, 258);
            this.layoutControlGroupPerson2.Name = "layoutControlGroupPerson2";
            this.layoutControlGroupPerson2.Padding = new DevExpress.XtraLayout.Utils.Padding(9, 9, 9, 15);
            this.layoutControlGroupPerson2.Size = new System.Drawing.Size(460, 69);
            this.layoutControlGroupPerson2.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlGroupPerson2.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem33
            // 
            this.layoutControlItem33.Control = this.buttonEditNachname2;
            resources.ApplyResources(this.layoutControlItem33, "layoutControlItem33");
            this.layoutControlItem33.Location = new System.Drawing.Point(321, 0);
            this.layoutControlItem33.Name = "layoutControlItem33";
            this.layoutControlItem33.Size = new System.Drawing.Size(93, 40);
            this.layoutControlItem33.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem33.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItem32
            // 
            this.layoutControlItem32.Control = this.textEditVorname2;
            resources.ApplyResources(this.layoutControlItem32, "layoutControlItem32");
            this.layoutControlItem32.Location = new System.Drawing.Point(228, 0);
            this.layoutControlItem32.Name = "layoutControlItem32";
            this.layoutControlItem32.Size = new System.Drawing.Size(93, 40);
            this.layoutControlItem32.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem32.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItem31
            // 
            this.layoutControlItem31.Control = this.editorWrapperControlTitel2;
            resources.ApplyResources(this.layoutControlItem31, "layoutControlItem31");
            this.layoutControlItem31.Location = new System.Drawing.Point(94, 0);
            this.layoutControlItem31.Name = "layoutControlItem31";
            this.layoutControlItem31.Size = new System.Drawing.Size(134, 40);
            this.layoutControlItem31.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem31.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItem30
            // 
            this.layoutControlItem30.Control = this.editorWrapperControlPAnrede2;
            resources.ApplyResources(this.layoutControlItem30, "layoutControlItem30");
            this.layoutControlItem30.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem30.Name = "layoutControlItem30";
            this.layoutControlItem30.Size = new System.Drawing.Size(94, 40);
            this.layoutControlItem30.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem30.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlGroupOrt
            // 
            resources.ApplyResources(this.layoutControlGroupOrt, "layoutControlGroupOrt");
            this.layoutControlGroupOrt.GroupBordersVisible = false;
            this.layoutControlGroupOrt.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem38,
            this.layoutControlItem41,
            this.layoutControlItem45});
            this.layoutControlGroupOrt.Location = new System.Drawing.Point(0, 451);
            this.layoutControlGroupOrt.Name = "layoutControlGroupOrt";
            this.layoutControlGroupOrt.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 10, 10, 20);
            this.layoutControlGroupOrt.Size = new System.Drawing.Size(535, 24);
            // 
            // layoutControlItem38
            // 
            this.layoutControlItem38.BestFitWeight = 0;
            this.layoutControlItem38.Control = this.textEditPlz;
            resources.ApplyResources(this.layoutControlItem38, "layoutControlItem38");
            this.layoutControlItem38.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem38.Name = "layoutControlItem38";
            this.layoutControlItem38.Size = new System.Drawing.Size(165, 24);
            this.layoutControlItem38.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItem41
            // 
            this.layoutControlItem41.Control = this.textEditOrt;
            resources.ApplyResources(this.layoutControlItem41, "layoutControlItem41");
            this.layoutControlItem41.Location = new System.Drawing.Point(165, 0);
            this.layoutControlItem41.Name = "layoutControlItem41";
            this.layoutControlItem41.Size = new System.Drawing.Size(340, 24);
            this.layoutControlItem41.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem41.TextVisible = false;
            // 
            // layoutControlItem45
            // 
            this.layoutControlItem45.Control = this.btnPLZCheck;
            resources.ApplyResources(this.layoutControlItem45, "layoutControlItem45");
            this.layoutControlItem45.Location = new System.Drawing.Point(505, 0);
            this.layoutControlItem45.Name = "layoutControlItem45";
            this.layoutControlItem45.Size = new System.Drawing.Size(30, 24);
            this.layoutControlItem45.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem45.TextVisible = false;
            // 
            // layoutControlGroupLand
            // 
            resources.ApplyResources(this.layoutControlGroupLand, "layoutControlGroupLand");
            this.layoutControlGroupLand.GroupBordersVisible = false;
            this.layoutControlGroupLand.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem35,
            this.layoutControlItemBundesland});
            this.layoutControlGroupLand.Location = new System.Drawing.Point(0, 475);
            this.layoutControlGroupLand.Name = "layoutControlGroupLand";
            this.layoutControlGroupLand.Size = new System.Drawing.Size(535, 17);
            this.layoutControlGroupLand.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem35
            // 
            this.layoutControlItem35.Control = this.editorWrapperControlLand;
            resources.ApplyResources(this.layoutControlItem35, "layoutControlItem35");
            this.layoutControlItem35.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem35.Name = "layoutControlItem35";
            this.layoutControlItem35.Size = new System.Drawing.Size(322, 17);
            this.layoutControlItem35.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItemBundesland
            // 
            this.layoutControlItemBundesland.Control = this.editorWrapperControlBundesland;
            resources.ApplyResources(this.layoutControlItemBundesland, "layoutControlItemBundesland");
            this.layoutControlItemBundesland.Location = new System.Drawing.Point(322, 0);
            this.layoutControlItemBundesland.Name = "layoutControlItemBundesland";
            this.layoutControlItemBundesland.Size = new System.Drawing.Size(213, 17);
            this.layoutControlItemBundesland.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemBundesland.TextVisible = false;
            // 
            // layoutControlGroupPostfach
            // 
            resources.ApplyResources(this.layoutControlGroupPostfach, "layoutControlGroupPostfach");
            this.layoutControlGroupPostfach.ExpandButtonVisible = true;
            this.layoutControlGroupPostfach.ExpandOnDoubleClick = true;
            this.layoutControlGroupPostfach.GroupBordersVisible = false;
            this.layoutControlGroupPostfach.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem51,
            this.layoutControlItem43,
            this.layoutControlItem46,
            this.layoutControlItem48});
            this.layoutControlGroupPostfach.Location = new System.Drawing.Point(0, 492);
            this.layoutControlGroupPostfach.Name = "layoutControlGroupPostfach";
            this.layoutControlGroupPostfach.Size = new System.Drawing.Size(535, 24);
            this.layoutControlGroupPostfach.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem51
            // 
            this.layoutControlItem51.Control = this.btnPostfachPLZ;
            resources.ApplyResources(this.layoutControlItem51, "layoutControlItem51");
            this.layoutControlItem51.Location = new System.Drawing.Point(505, 0);
            this.layoutControlItem51.Name = "layoutControlItem51";
            this.layoutControlItem51.Size = new System.Drawing.Size(30, 24);
            this.layoutControlItem51.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem51.TextVisible = false;
            // 
            // layoutControlItem43
            // 
            this.layoutControlItem43.Control = this.textEditPostfach;
            resources.ApplyResources(this.layoutControlItem43, "layoutControlItem43");
            this.layoutControlItem43.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem43.Name = "layoutControlItem43";
            this.layoutControlItem43.Size = new System.Drawing.Size(165, 24);
            this.layoutControlItem43.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItem46
            // 
            this.layoutControlItem46.Control = this.textEditPostfachPlz;
            resources.ApplyResources(this.layoutControlItem46, "layoutControlItem46");
            this.layoutControlItem46.Location = new System.Drawing.Point(165, 0);
            this.layoutControlItem46.Name = "layoutControlItem46";
            this.layoutControlItem46.Size = new System.Drawing.Size(64, 24);
            this.layoutControlItem46.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem46.TextVisible = false;
            // 
            // layoutControlItem48
            // 
            this.layoutControlItem48.Control = this.textEditPostfachOrt;
            resources.ApplyResources(this.layoutControlItem48, "layoutControlItem48");
            this.layoutControlItem48.Location = new System.Drawing.Point(229, 0);
            this.layoutControlItem48.Name = "layoutControlItem48";
            this.layoutControlItem48.Size = new System.Drawing.Size(276, 24);
            this.layoutControlItem48.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem48.TextVisible = false;
            // 
            // layoutControlGroupPerson
            // 
            resources.ApplyResources(this.layoutControlGroupPerson, "layoutControlGroupPerson");
            this.layoutControlGroupPerson.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem29,
            this.layoutControlItemTitel,
            this.layoutControlItem36});
            this.layoutControlGroupPerson.Location = new System.Drawing.Point(75, 195);
            this.layoutControlGroupPerson.Name = "layoutControlGroupPerson";
            this.layoutControlGroupPerson.Size = new System.Drawing.Size(460, 63);
            this.layoutControlGroupPerson.TextLocation = DevExpress.Utils.Locations.Left;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.textEditVorname;
            resources.ApplyResources(this.layoutControlItem1, "layoutControlItem1");
            this.layoutControlItem1.Location = new System.Drawing.Point(228, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(93, 40);
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItem29
            // 
            this.layoutControlItem29.Control = this.buttonEditNachname;
            resources.ApplyResources(this.layoutControlItem29, "layoutControlItem29");
            this.layoutControlItem29.Location = new System.Drawing.Point(321, 0);
            this.layoutControlItem29.Name = "layoutControlItem29";
            this.layoutControlItem29.Size = new System.Drawing.Size(93, 40);
            this.layoutControlItem29.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem29.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItemTitel
            // 
            this.layoutControlItemTitel.Control = this.editorWrapperControlTitel;
            resources.ApplyResources(this.layoutControlItemTitel, "layoutControlItemTitel");
            this.layoutControlItemTitel.Location = new System.Drawing.Point(94, 0);
            this.layoutControlItemTitel.Name = "layoutControlItemTitel";
            this.layoutControlItemTitel.Size = new System.Drawing.Size(134, 40);
            this.layoutControlItemTitel.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemTitel.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItem36
            // 
            this.layoutControlItem36.Control = this.editorWrapperControlPAnrede;
            resources.ApplyResources(this.layoutControlItem36, "layoutControlItem36");
            this.layoutControlItem36.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem36.Name = "layoutControlItem36";
            this.layoutControlItem36.Size = new System.Drawing.Size(94, 40);
            this.layoutControlItem36.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItem36.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlGroup6
            // 
            resources.ApplyResources(this.layoutControlGroup6, "layoutControlGroup6");
            this.layoutControlGroup6.GroupBordersVisible = false;
            this.layoutControlGroup6.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemAnredeCheck,
            this.layoutControlItem25,
            this.layoutControlItem26,
            this.layoutControlItem27,
            this.layoutControlItem28,
            this.layoutControlItem34,
            this.layoutControlItem39});
            this.layoutControlGroup6.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup6.Name = "layoutControlGroup6";
            this.layoutControlGroup6.Size = new System.Drawing.Size(535, 26);
            // 
            // layoutControlItemAnredeCheck
            // 
            this.layoutControlItemAnredeCheck.Control = this.checkButtonAnrede;
            resources.ApplyResources(this.layoutControlItemAnredeCheck, "layoutControlItemAnredeCheck");
            this.layoutControlItemAnredeCheck.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemAnredeCheck.Name = "layoutControlItemAnredeCheck";
            this.layoutControlItemAnredeCheck.Size = new System.Drawing.Size(72, 26);
            this.layoutControlItemAnredeCheck.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemAnredeCheck.TextVisible = false;
            // 
            // layoutControlItem25
            // 
            this.layoutControlItem25.Control = this.checkButtonFirma;
            resources.ApplyResources(this.layoutControlItem25, "layoutControlItem25");
            this.layoutControlItem25.Location = new System.Drawing.Point(72, 0);
            this.layoutControlItem25.Name = "layoutControlItem25";
            this.layoutControlItem25.Size = new System.Drawing.Size(61, 26);
            this.layoutControlItem25.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem25.TextVisible = false;
            // 
            // layoutControlItem26
            // 
            this.layoutControlItem26.Control = this.checkButtonPerson2;
            resources.ApplyResources(this.layoutControlItem26, "layoutControlItem26");
            this.layoutControlItem26.Location = new System.Drawing.Point(133, 0);
            this.layoutControlItem26.Name = "layoutControlItem26";
            this.layoutControlItem26.Size = new System.Drawing.Size(74, 26);
            this.layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem26.TextVisible = false;
            // 
            // layoutControlItem27
            // 
            this.layoutControlItem27.Control = this.checkButtonAbteilung;
            resources.ApplyResources(this.layoutControlItem27, "layoutControlItem27");
            this.layoutControlItem27.Location = new System.Drawing.Point(207, 0);
            this.layoutControlItem27.Name = "layoutControlItem27";
            this.layoutControlItem27.Size = new System.Drawing.Size(120, 26);
            this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem27.TextVisible = false;
            // 
            // layoutControlItem28
            // 
            this.layoutControlItem28.Control = this.checkButtonFunktion;
            resources.ApplyResources(this.layoutControlItem28, "layoutControlItem28");
            this.layoutControlItem28.Location = new System.Drawing.Point(327, 0);
            this.layoutControlItem28.Name = "layoutControlItem28";
            this.layoutControlItem28.Size = new System.Drawing.Size(76, 26);
            this.layoutControlItem28.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem28.TextVisible = false;
            // 
            // layoutControlItem34
            // 
            this.layoutControlItem34.Control = this.checkButtonLand;
            resources.ApplyResources(this.layoutControlItem34, "layoutControlItem34");
            this.layoutControlItem34.Location = new System.Drawing.Point(403, 0);
            this.layoutControlItem34.Name = "layoutControlItem34";
            this.layoutControlItem34.Size = new System.Drawing.Size(56, 26);
            this.layoutControlItem34.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem34.TextVisible = false;
            // 
            // layoutControlItem39
            // 
            this.layoutControlItem39.Control = this.checkButtonPostfach;
            resources.ApplyResources(this.layoutControlItem39, "layoutControlItem39");
            this.layoutControlItem39.Location = new System.Drawing.Point(459, 0);
            this.layoutControlItem39.Name = "layoutControlItem39";
            this.layoutControlItem39.Size = new System.Drawing.Size(76, 26);
            this.layoutControlItem39.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem39.TextVisible = false;
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem7, "emptySpaceItem7");
            this.emptySpaceItem7.Location = new System.Drawing.Point(0, 195);
            this.emptySpaceItem7.MaxSize = new System.Drawing.Size(75, 0);
            this.emptySpaceItem7.MinSize = new System.Drawing.Size(75, 24);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(75, 132);
            this.emptySpaceItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem40
            // 
            this.layoutControlItem40.Control = this.buttonTelefonbuchSuche;
            resources.ApplyResources(this.layoutControlItem40, "layoutControlItem40");
            this.layoutControlItem40.Location = new System.Drawing.Point(521, 26);
            this.layoutControlItem40.Name = "layoutControlItem40";
            this.layoutControlItem40.Size = new System.Drawing.Size(14, 65);
            this.layoutControlItem40.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem40.TextVisible = false;
            // 
            // layoutControlItemKurzname
            // 
            this.layoutControlItemKurzname.Control = this.textEditKurzname;
            resources.ApplyResources(this.layoutControlItemKurzname, "layoutControlItemKurzname");
            this.layoutControlItemKurzname.Location = new System.Drawing.Point(0, 43);
            this.layoutControlItemKurzname.Name = "layoutControlItemKurzname";
            this.layoutControlItemKurzname.Size = new System.Drawing.Size(236, 24);
            this.layoutControlItemKurzname.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItemAnrede
            // 
            this.layoutControlItemAnrede.Control = this.textEditAnrede;
            resources.ApplyResources(this.layoutControlItemAnrede, "layoutControlItemAnrede");
            this.layoutControlItemAnrede.Location = new System.Drawing.Point(0, 67);
            this.layoutControlItemAnrede.Name = "layoutControlItemAnrede";
            this.layoutControlItemAnrede.Size = new System.Drawing.Size(236, 24);
            this.layoutControlItemAnrede.TextSize = new System.Drawing.Size(89, 13);
            this.layoutControlItemAnrede.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItemFirma
            // 
            this.layoutControlItemFirma.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemFirma.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.layoutControlItemFirma.Control = this.memoEditFirma;
            resources.ApplyResources(this.layoutControlItemFirma, "layoutControlItemFirma");
            this.layoutControlItemFirma.Location = new System.Drawing.Point(0, 91);
            this.layoutControlItemFirma.MaxSize = new System.Drawing.Size(0, 80);
            this.layoutControlItemFirma.MinSize = new System.Drawing.Size(115, 80);
            this.layoutControlItemFirma.Name = "layoutControlItemFirma";
            this.layoutControlItemFirma.Size = new System.Drawing.Size(535, 80);
            this.layoutControlItemFirma.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemFirma.TextSize = new System.Drawing.Size(89, 13);
            this.layoutControlItemFirma.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItemAbteilung
            // 
            this.layoutControlItemAbteilung.Control = this.textEditAbteilung;
            resources.ApplyResources(this.layoutControlItemAbteilung, "layoutControlItemAbteilung");
            this.layoutControlItemAbteilung.Location = new System.Drawing.Point(0, 171);
            this.layoutControlItemAbteilung.Name = "layoutControlItemAbteilung";
            this.layoutControlItemAbteilung.Size = new System.Drawing.Size(535, 24);
            this.layoutControlItemAbteilung.TextSize = new System.Drawing.Size(89, 13);
            this.layoutControlItemAbteilung.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlGroupStraße
            // 
            resources.ApplyResources(this.layoutControlGroupStraße, "layoutControlGroupStraße");
            this.layoutControlGroupStraße.GroupBordersVisible = false;
            this.layoutControlGroupStraße.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem37,
            this.layoutControlItemHausnr,
            this.layoutControlItem42});
            this.layoutControlGroupStraße.Location = new System.Drawing.Point(0, 427);
            this.layoutControlGroupStraße.Name = "layoutControlGroupStraße";
            this.layoutControlGroupStraße.Size = new System.Drawing.Size(535, 24);
            // 
            // layoutControlItem37
            // 
            this.layoutControlItem37.Control = this.textEditStraße;
            resources.ApplyResources(this.layoutControlItem37, "layoutControlItem37");
            this.layoutControlItem37.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem37.Name = "layoutControlItem37";
            this.layoutControlItem37.Size = new System.Drawing.Size(451, 24);
            this.layoutControlItem37.TextSize = new System.Drawing.Size(89, 13);
            // 
            // layoutControlItemHausnr
            // 
            this.layoutControlItemHausnr.Control = this.textEditHausnr;
            resources.ApplyResources(this.layoutControlItemHausnr, "layoutControlItemHausnr");
            this.layoutControlItemHausnr.Location = new System.Drawing.Point(451, 0);
            this.layoutControlItemHausnr.Name = "layoutControlItemHausnr";
            this.layoutControlItemHausnr.Size = new System.Drawing.Size(54, 24);
            this.layoutControlItemHausnr.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemHausnr.TextVisible = false;
            // 
            // layoutControlItem42
            // 
            this.layoutControlItem42.Control = this.googleDropDownButton1;
            resources.ApplyResources(this.layoutControlItem42, "layoutControlItem42");
            this.layoutControlItem42.Location = new System.Drawing.Point(505, 0);
            this.layoutControlItem42.Name = "layoutControlItem42";
            this.layoutControlItem42.Size = new System.Drawing.Size(30, 24);
            this.layoutControlItem42.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem42.TextVisible = false;
            // 
            // layoutControlItemBriefanrede
            // 
            this.layoutControlItemBriefanrede.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItemBriefanrede.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.layoutControlItemBriefanrede.Control = this.memoEditBriefanrede;
            resources.ApplyResources(this.layoutControlItemBriefanrede, "layoutControlItemBriefanrede");
            this.layoutControlItemBriefanrede.Location = new System.Drawing.Point(0, 516);
            this.layoutControlItemBriefanrede.Name = "layoutControlItemBriefanrede";
            this.layoutControlItemBriefanrede.Size = new System.Drawing.Size(535, 60);
            this.layoutControlItemBriefanrede.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.SupportHorzAlignment;
            this.layoutControlItemBriefanrede.TextLocation = DevExpress.Utils.Locations.Left;
            this.layoutControlItemBriefanrede.TextSize = new System.Drawing.Size(89, 13);
            // 
            // emptySpaceItem9
            // 
            this.emptySpaceItem9.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem9, "emptySpaceItem9");
            this.emptySpaceItem9.Location = new System.Drawing.Point(0, 576);
            this.emptySpaceItem9.Name = "emptySpaceItem9";
            this.emptySpaceItem9.Size = new System.Drawing.Size(535, 10);
            this.emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemFunktion
            // 
            this.layoutControlItemFunktion.Control = this.editorWrapperControlFunktion;
            resources.ApplyResources(this.layoutControlItemFunktion, "layoutControlItemFunktion");
            this.layoutControlItemFunktion.Location = new System.Drawing.Point(0, 351);
            this.layoutControlItemFunktion.Name = "layoutControlItemFunktion";
            this.layoutControlItemFunktion.Size = new System.Drawing.Size(535, 76);
            this.layoutControlItemFunktion.TextSize = new System.Drawing.Size(89, 13);
            this.layoutControlItemFunktion.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItemKonfiguration
            // 
            this.layoutControlItemKonfiguration.Control = this.editorWrapperControlVorlage;
            resources.ApplyResources(this.layoutControlItemKonfiguration, "layoutControlItemKonfiguration");
            this.layoutControlItemKonfiguration.Location = new System.Drawing.Point(0, 26);
            this.layoutControlItemKonfiguration.Name = "layoutControlItemKonfiguration";
            this.layoutControlItemKonfiguration.Size = new System.Drawing.Size(507, 17);
            this.layoutControlItemKonfiguration.TextSize = new System.Drawing.Size(89, 13);
            this.layoutControlItemKonfiguration.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItemZusatz
            // 
            this.layoutControlItemZusatz.Control = this.textEditZusatz;
            resources.ApplyResources(this.layoutControlItemZusatz, "layoutControlItemZusatz");
            this.layoutControlItemZusatz.Location = new System.Drawing.Point(0, 327);
            this.layoutControlItemZusatz.Name = "layoutControlItemZusatz";
            this.layoutControlItemZusatz.Size = new System.Drawing.Size(535, 24);
            this.layoutControlItemZusatz.TextSize = new System.Drawing.Size(89, 13);
            this.layoutControlItemZusatz.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem49
            // 
            this.layoutControlItem49.Control = this.simpleButtonAnonymisieren;
            this.layoutControlItem49.Location = new System.Drawing.Point(507, 26);
            this.layoutControlItem49.Name = "layoutControlItem49";
            this.layoutControlItem49.Size = new System.Drawing.Size(14, 65);
            this.layoutControlItem49.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem49.TextVisible = false;
            // 
            // emptySpaceItem8
            // 
            this.emptySpaceItem8.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem8, "emptySpaceItem8");
            this.emptySpaceItem8.Location = new System.Drawing.Point(236, 43);
            this.emptySpaceItem8.Name = "emptySpaceItem8";
            this.emptySpaceItem8.Size = new System.Drawing.Size(271, 48);
            this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            // 
            // panelContainer2
            // 
            this.panelContainer2.ActiveChild = this.dockPanelKontaktdaten;
            this.panelContainer2.Controls.Add(this.dockPanel1);
            this.panelContainer2.Controls.Add(this.dockPanelKontaktdaten);
            this.panelContainer2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.panelContainer2.ID = new System.Guid("ce94b82c-7a86-43df-883e-fcc7a82d1b7b");
            resources.ApplyResources(this.panelContainer2, "panelContainer2");
            this.panelContainer2.Name = "panelContainer2";
            this.panelContainer2.OriginalSize = new System.Drawing.Size(477, 200);
            this.panelContainer2.Tabbed = true;
            // 
            // dockPanelKontaktdaten
            // 
            this.dockPanelKontaktdaten.Controls.Add(this.dockPanelKontaktdaten_Container);
            this.dockPanelKontaktdaten.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelKontaktdaten.ID = new System.Guid("c59d2d44-3ea4-4ada-a46c-eccded7d66f2");
            resources.ApplyResources(this.dockPanelKontaktdaten, "dockPanelKontaktdaten");
            this.dockPanelKontaktdaten.Name = "dockPanelKontaktdaten";
            this.dockPanelKontaktdaten.OriginalSize = new System.Drawing.Size(470, 580);
            // 
            // dockPanelKontaktdaten_Container
            // 
            this.dockPanelKontaktdaten_Container.Controls.Add(this.layoutControl7);
            resources.ApplyResources(this.dockPanelKontaktdaten_Container, "dockPanelKontaktdaten_Container");
            this.dockPanelKontaktdaten_Container.Name = "dockPanelKontaktdaten_Container";
            // 
            // layoutControl7
            // 
            this.layoutControl7.Controls.Add(this.gridControlKontaktdaten);
            resources.ApplyResources(this.layoutControl7, "layoutControl7");
            this.layoutControl7.Name = "layoutControl7";
            this.layoutControl7.Root = this.layoutControlGroup8;
            // 
            // gridControlKontaktdaten
            // 
            resources.ApplyResources(this.gridControlKontaktdaten, "gridControlKontaktdaten");
            this.gridControlKontaktdaten.MainView = this.gridViewKontaktdaten;
            this.gridControlKontaktdaten.Name = "gridControlKontaktdaten";
            this.gridControlKontaktdaten.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewKontaktdaten});
            this.behaviorManagerDragDrop.SetBehaviors(this.gridViewKontaktdaten, new DevExpress.Utils.Behaviors.Behavior[] {
            DevExpress.Utils.DragDrop.DragDropBehavior.Create(typeof(DevExpress.XtraGrid.Extensions.ColumnViewDragDropSource), true, true, true, true, this.dragDropEventsKontaktdaten)});
            this.gridViewKontaktdaten.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnKommunikationTyp,
            this.gridColumnKommunikationWert,
            this.gridColumnKommunikationHinweise,
            this.gridColumnSortierung,
            this.gridColumnKommunikationAdresse});
            this.gridViewKontaktdaten.GridControl = this.gridControlKontaktdaten;
            this.gridViewKontaktdaten.Name = "gridViewKontaktdaten";
            this.gridViewKontaktdaten.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewKontaktdaten.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.gridViewKontaktdaten.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.gridViewKontaktdaten.OptionsSelection.UseIndicatorForSelection = false;
            this.gridViewKontaktdaten.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridViewKontaktdaten.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnSortierung, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gridColumnKommunikationTyp
            // 
            resources.ApplyResources(this.gridColumnKommunikationTyp, "gridColumnKommunikationTyp");
            this.gridColumnKommunikationTyp.FieldName = "Typ";
            this.gridColumnKommunikationTyp.Name = "gridColumnKommunikationTyp";
            this.gridColumnKommunikationTyp.OptionsColumn.AllowEdit = false;
            // 
            // gridColumnKommunikationWert
            // 
            resources.ApplyResources(this.gridColumnKommunikationWert, "gridColumnKommunikationWert");
            this.gridColumnKommunikationWert.FieldName = "Wert";
            this.gridColumnKommunikationWert.Name = "gridColumnKommunikationWert";
            // 
            // gridColumnKommunikationHinweise
            // 
            resources.ApplyResources(this.gridColumnKommunikationHinweise, "gridColumnKommunikationHinweise");
            this.gridColumnKommunikationHinweise.FieldName = "Name";
            this.gridColumnKommunikationHinweise.Name = "gridColumnKommunikationHinweise";
            // 
            // gridColumnSortierung
            // 
            resources.ApplyResources(this.gridColumnSortierung, "gridColumnSortierung");
            this.gridColumnSortierung.FieldName = "Sortierung";
            this.gridColumnSortierung.Name = "gridColumnSortierung";
            this.gridColumnSortierung.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.gridColumnSortierung.Visible = false;
            this.gridColumnSortierung.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gridColumnKommunikationAdresse
            // 
            resources.ApplyResources(this.gridColumnKommunikationAdresse, "gridColumnKommunikationAdresse");
            this.gridColumnKommunikationAdresse.FieldName = "#Adresse";
            this.gridColumnKommunikationAdresse.Name = "gridColumnKommunikationAdresse";
            // 
            // layoutControlGroup8
            // 
            this.layoutControlGroup8.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup8.GroupBordersVisible = false;
            this.layoutControlGroup8.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem50});
            this.layoutControlGroup8.Name = "layoutControlGroup8";
            this.layoutControlGroup8.Size = new System.Drawing.Size(470, 580);
            this.layoutControlGroup8.TextVisible = false;
            // 
            // layoutControlItem50
            // 
            this.layoutControlItem50.Control = this.gridControlKontaktdaten;
            this.layoutControlItem50.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem50.Name = "layoutControlItem50";
            this.layoutControlItem50.Size = new System.Drawing.Size(450, 560);
            this.layoutControlItem50.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem50.TextVisible = false;
            // 
            // dockPanel1
            // 
            this.dockPanel1.Controls.Add(this.dockPanel1_Container);
            this.dockPanel1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanel1.FloatVertical = true;
            this.dockPanel1.ID = new System.Guid("a42ed534-2b21-4b38-bd6f-d177dae667bf");
            resources.ApplyResources(this.dockPanel1, "dockPanel1");
            this.dockPanel1.Name = "dockPanel1";
            this.dockPanel1.OriginalSize = new System.Drawing.Size(422, 580);
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.layoutControl5);
            resources.ApplyResources(this.dockPanel1_Container, "dockPanel1_Container");
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // layoutControl5
            // 
            this.layoutControl5.Controls.Add(this.propertyGridControlXRechnung);
            resources.ApplyResources(this.layoutControl5, "layoutControl5");
            this.layoutControl5.Name = "layoutControl5";
            this.layoutControl5.Root = this.Root;
            // 
            // propertyGridControlXRechnung
            // 
            this.propertyGridControlXRechnung.Cursor = System.Windows.Forms.Cursors.Default;
            this.propertyGridControlXRechnung.CustomSortingActive = false;
            resources.ApplyResources(this.propertyGridControlXRechnung, "propertyGridControlXRechnung");
            this.propertyGridControlXRechnung.Name = "propertyGridControlXRechnung";
            this.propertyGridControlXRechnung.OptionsBehavior.ResizeRowHeaders = false;
            this.propertyGridControlXRechnung.OptionsView.AllowReadOnlyRowAppearance = DevExpress.Utils.DefaultBoolean.True;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem61});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(470, 580);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem61
            // 
            this.layoutControlItem61.Control = this.propertyGridControlXRechnung;
            this.layoutControlItem61.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem61.Name = "layoutControlItem61";
            this.layoutControlItem61.Size = new System.Drawing.Size(450, 560);
            this.layoutControlItem61.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem61.TextVisible = false;
            // 
            // panelContainer1
            // 
            this.panelContainer1.Controls.Add(this.dockPanelNotizen);
            this.panelContainer1.Controls.Add(this.dockPanelAdresseUserdaten);
            this.panelContainer1.Controls.Add(this.dockPanelInfos);
            this.panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Bottom;
            this.panelContainer1.FloatVertical = true;
            this.panelContainer1.ID = new System.Guid("7f95fa16-c3ea-4dba-bb93-f84fdd2ecce4");
            resources.ApplyResources(this.panelContainer1, "panelContainer1");
            this.panelContainer1.Name = "panelContainer1";
            this.panelContainer1.OriginalSize = new System.Drawing.Size(200, 177);
            // 
            // dockPanelNotizen
            // 
            this.dockPanelNotizen.Controls.Add(this.controlContainer3);
            this.dockPanelNotizen.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelNotizen.ID = new System.Guid("632d8567-7adb-4502-8cac-53ea0ee7edf2");
            resources.ApplyResources(this.dockPanelNotizen, "dockPanelNotizen");
            this.dockPanelNotizen.Name = "dockPanelNotizen";
            this.dockPanelNotizen.OriginalSize = new System.Drawing.Size(145, 177);
            // 
            // controlContainer3
            // 
            this.controlContainer3.Controls.Add(this.Notizen);
            resources.ApplyResources(this.controlContainer3, "controlContainer3");
            this.controlContainer3.Name = "controlContainer3";
            // 
            // Notizen
            // 
            resources.ApplyResources(this.Notizen, "Notizen");
            this.Notizen.EditValue = "";
            this.Notizen.ForwardPaste = false;
            this.Notizen.Name = "Notizen";
            this.Notizen.PlainTextOnly = false;
            this.Notizen.ShowToolbarOnEnter = true;
            this.Notizen.TextbausteinPfad = null;
            // 
            // dockPanelAdresseUserdaten
            // 
            this.dockPanelAdresseUserdaten.Controls.Add(this.controlContainer4);
            this.dockPanelAdresseUserdaten.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelAdresseUserdaten.ID = new System.Guid("2dff67df-0e45-4fe2-8fa8-191b3b9cf814");
            resources.ApplyResources(this.dockPanelAdresseUserdaten, "dockPanelAdresseUserdaten");
            this.dockPanelAdresseUserdaten.Name = "dockPanelAdresseUserdaten";
            this.dockPanelAdresseUserdaten.OriginalSize = new System.Drawing.Size(163, 177);
            // 
            // controlContainer4
            // 
            this.controlContainer4.Controls.Add(this.AdresseUserdaten);
            resources.ApplyResources(this.controlContainer4, "controlContainer4");
            this.controlContainer4.Name = "controlContainer4";
            // 
            // AdresseUserdaten
            // 
            resources.ApplyResources(this.AdresseUserdaten, "AdresseUserdaten");
            this.AdresseUserdaten.Name = "AdresseUserdaten";
            // 
            // dockPanelInfos
            // 
            resources.ApplyResources(this.dockPanelInfos, "dockPanelInfos");
            this.dockPanelInfos.Controls.Add(this.controlContainer2);
            this.dockPanelInfos.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.dockPanelInfos.ID = new System.Guid("8fb95040-869f-4334-b44b-eed67c9beebe");
            this.dockPanelInfos.Name = "dockPanelInfos";
            this.dockPanelInfos.OriginalSize = new System.Drawing.Size(222, 177);
            // 
            // controlContainer2
            // 
            this.controlContainer2.Controls.Add(this.layoutControl2);
            resources.ApplyResources(this.controlContainer2, "controlContainer2");
            this.controlContainer2.Name = "controlContainer2";
            // 
            // layoutControl2
            // 
            this.layoutControl2.AllowCustomization = false;
            this.layoutControl2.Controls.Add(this.editorWrapperControlAnonymisiertDurch);
            this.layoutControl2.Controls.Add(this.Datum_anonymisiert);
            this.layoutControl2.Controls.Add(this.editorWrapperControlBenutzerGeändert);
            this.layoutControl2.Controls.Add(this.editorWrapperControlBenutzerAngelegt);
            this.layoutControl2.Controls.Add(this.Datum_geändert);
            this.layoutControl2.Controls.Add(this.Datum_angelegt);
            this.layoutControl2.Controls.Add(this.Datum_archiviert);
            this.layoutControl2.Controls.Add(this.dauernd);
            this.layoutControl2.Controls.Add(this.Archiviert);
            resources.ApplyResources(this.layoutControl2, "layoutControl2");
            this.layoutControl2.Name = "layoutControl2";
            this.layoutControl2.OptionsFocus.EnableAutoTabOrder = false;
            this.layoutControl2.OptionsSerialization.DiscardOldItems = true;
            this.layoutControl2.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.layoutControl2.OptionsSerialization.RestoreLayoutItemText = false;
            this.layoutControl2.Root = this.layoutControlGroup2;
            // 
            // editorWrapperControlAnonymisiertDurch
            // 
            resources.ApplyResources(this.editorWrapperControlAnonymisiertDurch, "editorWrapperControlAnonymisiertDurch");
            this.editorWrapperControlAnonymisiertDurch.Name = "editorWrapperControlAnonymisiertDurch";
            this.editorWrapperControlAnonymisiertDurch.ReadOnly = true;
            this.editorWrapperControlAnonymisiertDurch.ResolveName = "GBBenutzer";
            this.editorWrapperControlAnonymisiertDurch.TabStop = false;
            // 
            // Datum_anonymisiert
            // 
            resources.ApplyResources(this.Datum_anonymisiert, "Datum_anonymisiert");
            this.Datum_anonymisiert.Name = "Datum_anonymisiert";
            this.Datum_anonymisiert.Properties.ReadOnly = true;
            this.Datum_anonymisiert.StyleController = this.layoutControl2;
            this.Datum_anonymisiert.TabStop = false;
            // 
            // editorWrapperControlBenutzerGeändert
            // 
            resources.ApplyResources(this.editorWrapperControlBenutzerGeändert, "editorWrapperControlBenutzerGeändert");
            this.editorWrapperControlBenutzerGeändert.Name = "editorWrapperControlBenutzerGeändert";
            this.editorWrapperControlBenutzerGeändert.ReadOnly = true;
            this.editorWrapperControlBenutzerGeändert.ResolveName = "GBBenutzer";
            this.editorWrapperControlBenutzerGeändert.TabStop = false;
            // 
            // editorWrapperControlBenutzerAngelegt
            // 
            resources.ApplyResources(this.editorWrapperControlBenutzerAngelegt, "editorWrapperControlBenutzerAngelegt");
            this.editorWrapperControlBenutzerAngelegt.Name = "editorWrapperControlBenutzerAngelegt";
            this.editorWrapperControlBenutzerAngelegt.ReadOnly = true;
            this.editorWrapperControlBenutzerAngelegt.ResolveName = "GBBenutzer";
            this.editorWrapperControlBenutzerAngelegt.TabStop = false;
            // 
            // Datum_geändert
            // 
            resources.ApplyResources(this.Datum_geändert, "Datum_geändert");
            this.Datum_geändert.Name = "Datum_geändert";
            this.Datum_geändert.Properties.ReadOnly = true;
            this.Datum_geändert.StyleController = this.layoutControl2;
            this.Datum_geändert.TabStop = false;
            // 
            // Datum_angelegt
            // 
            resources.ApplyResources(this.Datum_angelegt, "Datum_angelegt");
            this.Datum_angelegt.Name = "Datum_angelegt";
            this.Datum_angelegt.Properties.ReadOnly = true;
            this.Datum_angelegt.StyleController = this.layoutControl2;
            this.Datum_angelegt.TabStop = false;
            // 
            // Datum_archiviert
            // 
            resources.ApplyResources(this.Datum_archiviert, "Datum_archiviert");
            this.Datum_archiviert.Name = "Datum_archiviert";
            this.Datum_archiviert.Properties.ReadOnly = true;
            this.Datum_archiviert.StyleController = this.layoutControl2;
            this.Datum_archiviert.TabStop = false;
            // 
            // dauernd
            // 
            this.dauernd.AutoSizeInLayoutControl = true;
            this.dauernd.Checked = false;
            resources.ApplyResources(this.dauernd, "dauernd");
            this.dauernd.Name = "dauernd";
            this.dauernd.Properties.Appearance.Options.UseTextOptions = true;
            this.dauernd.Properties.Caption = resources.GetString("dauernd.Properties.Caption");
            this.dauernd.Properties.ValueGrayed = false;
            this.dauernd.StyleController = this.layoutControl2;
            this.dauernd.ThreeState = false;
            this.dauernd.UseVisualStyleBackColor = false;
            // 
            // Archiviert
            // 
            this.Archiviert.AutoSizeInLayoutControl = true;
            this.Archiviert.Checked = false;
            resources.ApplyResources(this.Archiviert, "Archiviert");
            this.Archiviert.Name = "Archiviert";
            this.Archiviert.Properties.Appearance.Options.UseTextOptions = true;
            this.Archiviert.Properties.Caption = resources.GetString("Archiviert.Properties.Caption");
            this.Archiviert.Properties.ValueGrayed = false;
            this.Archiviert.StyleController = this.layoutControl2;
            this.Archiviert.ThreeState = false;
            this.Archiviert.UseVisualStyleBackColor = false;
            // 
            // layoutControlGroup2
            // 
            resources.ApplyResources(this.layoutControlGroup2, "layoutControlGroup2");
            this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup2.GroupBordersVisible = false;
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem15,
            this.layoutControlItem16,
            this.layoutControlItem10,
            this.layoutControlItem17,
            this.layoutControlItem18,
            this.layoutControlItem20,
            this.layoutControlItem19,
            this.emptySpaceItem10,
            this.layoutControlItemAnonymisiertAm,
            this.layoutControlItemAnonymisiertDurch});
            this.layoutControlGroup2.Name = "layoutControlGroup2";
            this.layoutControlGroup2.Size = new System.Drawing.Size(395, 201);
            this.layoutControlGroup2.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.dauernd;
            resources.ApplyResources(this.layoutControlItem15, "layoutControlItem15");
            this.layoutControlItem15.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(375, 24);
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextVisible = false;
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.Archiviert;
            resources.ApplyResources(this.layoutControlItem16, "layoutControlItem16");
            this.layoutControlItem16.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Size = new System.Drawing.Size(93, 24);
            this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem16.TextVisible = false;
            // 
            // layoutControlItem10
            // 
            this.layoutControlItem10.Control = this.Datum_archiviert;
            resources.ApplyResources(this.layoutControlItem10, "layoutControlItem10");
            this.layoutControlItem10.Location = new System.Drawing.Point(93, 24);
            this.layoutControlItem10.Name = "layoutControlItem10";
            this.layoutControlItem10.Size = new System.Drawing.Size(282, 24);
            this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem10.TextVisible = false;
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.Datum_angelegt;
            resources.ApplyResources(this.layoutControlItem17, "layoutControlItem17");
            this.layoutControlItem17.Location = new System.Drawing.Point(0, 48);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Size = new System.Drawing.Size(375, 24);
            this.layoutControlItem17.TextSize = new System.Drawing.Size(82, 13);
            // 
            // layoutControlItem18
            // 
            this.layoutControlItem18.Control = this.Datum_geändert;
            resources.ApplyResources(this.layoutControlItem18, "layoutControlItem18");
            this.layoutControlItem18.Location = new System.Drawing.Point(0, 89);
            this.layoutControlItem18.Name = "layoutControlItem18";
            this.layoutControlItem18.Size = new System.Drawing.Size(375, 24);
            this.layoutControlItem18.TextSize = new System.Drawing.Size(82, 13);
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.Control = this.editorWrapperControlBenutzerAngelegt;
            resources.ApplyResources(this.layoutControlItem20, "layoutControlItem20");
            this.layoutControlItem20.Location = new System.Drawing.Point(0, 72);
            this.layoutControlItem20.Name = "layoutControlItem20";
            this.layoutControlItem20.Size = new System.Drawing.Size(375, 17);
            this.layoutControlItem20.TextSize = new System.Drawing.Size(82, 13);
            // 
            // layoutControlItem19
            // 
            this.layoutControlItem19.Control = this.editorWrapperControlBenutzerGeändert;
            resources.ApplyResources(this.layoutControlItem19, "layoutControlItem19");
            this.layoutControlItem19.Location = new System.Drawing.Point(0, 113);
            this.layoutControlItem19.Name = "layoutControlItem19";
            this.layoutControlItem19.Size = new System.Drawing.Size(375, 17);
            this.layoutControlItem19.TextSize = new System.Drawing.Size(82, 13);
            // 
            // emptySpaceItem10
            // 
            this.emptySpaceItem10.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem10, "emptySpaceItem10");
            this.emptySpaceItem10.Location = new System.Drawing.Point(0, 171);
            this.emptySpaceItem10.Name = "emptySpaceItem10";
            this.emptySpaceItem10.Size = new System.Drawing.Size(375, 10);
            this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItemAnonymisiertAm
            // 
            this.layoutControlItemAnonymisiertAm.Control = this.Datum_anonymisiert;
            this.layoutControlItemAnonymisiertAm.Location = new System.Drawing.Point(0, 130);
            this.layoutControlItemAnonymisiertAm.Name = "layoutControlItemAnonymisiertAm";
            this.layoutControlItemAnonymisiertAm.Size = new System.Drawing.Size(375, 24);
            resources.ApplyResources(this.layoutControlItemAnonymisiertAm, "layoutControlItemAnonymisiertAm");
            this.layoutControlItemAnonymisiertAm.TextSize = new System.Drawing.Size(82, 13);
            // 
            // layoutControlItemAnonymisiertDurch
            // 
            this.layoutControlItemAnonymisiertDurch.Control = this.editorWrapperControlAnonymisiertDurch;
            this.layoutControlItemAnonymisiertDurch.Location = new System.Drawing.Point(0, 154);
            this.layoutControlItemAnonymisiertDurch.Name = "layoutControlItemAnonymisiertDurch";
            this.layoutControlItemAnonymisiertDurch.Size = new System.Drawing.Size(375, 17);
            resources.ApplyResources(this.layoutControlItemAnonymisiertDurch, "layoutControlItemAnonymisiertDurch");
            this.layoutControlItemAnonymisiertDurch.TextSize = new System.Drawing.Size(82, 13);
            // 
            // groupInfo
            // 
            this.groupInfo.Controls.Add(this.layoutControl3);
            resources.ApplyResources(this.groupInfo, "groupInfo");
            this.groupInfo.Name = "groupInfo";
            this.groupInfo.ShowCaption = false;
            // 
            // layoutControl3
            // 
            this.layoutControl3.AllowCustomization = false;
            this.layoutControl3.Controls.Add(this.AnzAufträge);
            this.layoutControl3.Controls.Add(this.AnzRechnungen);
            resources.ApplyResources(this.layoutControl3, "layoutControl3");
            this.layoutControl3.Name = "layoutControl3";
            this.layoutControl3.OptionsFocus.EnableAutoTabOrder = false;
            this.layoutControl3.OptionsSerialization.DiscardOldItems = true;
            this.layoutControl3.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.layoutControl3.OptionsSerialization.RestoreLayoutItemText = false;
            this.layoutControl3.Root = this.layoutControlGroup3;
            // 
            // AnzAufträge
            // 
            resources.ApplyResources(this.AnzAufträge, "AnzAufträge");
            this.AnzAufträge.Name = "AnzAufträge";
            this.AnzAufträge.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.AnzAufträge.ReadOnly = true;
            this.AnzAufträge.TabStop = false;
            // 
            // AnzRechnungen
            // 
            resources.ApplyResources(this.AnzRechnungen, "AnzRechnungen");
            this.AnzRechnungen.Cursor = System.Windows.Forms.Cursors.Hand;
            this.AnzRechnungen.Name = "AnzRechnungen";
            this.AnzRechnungen.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            this.AnzRechnungen.ReadOnly = true;
            this.AnzRechnungen.TabStop = false;
            this.AnzRechnungen.Click += new System.EventHandler(this.AnzRechnungen_Click);
            this.AnzRechnungen.DoubleClick += new System.EventHandler(this.AnzRechnungen_DoubleClick);
            // 
            // layoutControlGroup3
            // 
            resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
            this.layoutControlGroup3.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup3.GroupBordersVisible = false;
            this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem22,
            this.layoutControlItem23,
            this.emptySpaceItem2});
            this.layoutControlGroup3.Name = "layoutControlGroup3";
            this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup3.Size = new System.Drawing.Size(996, 26);
            this.layoutControlGroup3.TextVisible = false;
            // 
            // layoutControlItem22
            // 
            this.layoutControlItem22.Control = this.AnzAufträge;
            resources.ApplyResources(this.layoutControlItem22, "layoutControlItem22");
            this.layoutControlItem22.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem22.MaxSize = new System.Drawing.Size(257, 24);
            this.layoutControlItem22.MinSize = new System.Drawing.Size(257, 24);
            this.layoutControlItem22.Name = "layoutControlItem22";
            this.layoutControlItem22.Size = new System.Drawing.Size(257, 26);
            this.layoutControlItem22.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem22.TextSize = new System.Drawing.Size(99, 13);
            // 
            // layoutControlItem23
            // 
            this.layoutControlItem23.Control = this.AnzRechnungen;
            resources.ApplyResources(this.layoutControlItem23, "layoutControlItem23");
            this.layoutControlItem23.Location = new System.Drawing.Point(769, 0);
            this.layoutControlItem23.MaxSize = new System.Drawing.Size(227, 24);
            this.layoutControlItem23.MinSize = new System.Drawing.Size(227, 24);
            this.layoutControlItem23.Name = "layoutControlItem23";
            this.layoutControlItem23.Size = new System.Drawing.Size(227, 26);
            this.layoutControlItem23.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem23.TextSize = new System.Drawing.Size(99, 13);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem2, "emptySpaceItem2");
            this.emptySpaceItem2.Location = new System.Drawing.Point(257, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(512, 26);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlGroup1
            // 
            resources.ApplyResources(this.layoutControlGroup1, "layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tab,
            this.layoutControlItemZusammenfassung,
            this.emptySpaceItem5,
            this.layoutControlItem60,
            this.splitterItem1});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1313, 941);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // tab
            // 
            resources.ApplyResources(this.tab, "tab");
            this.tab.Location = new System.Drawing.Point(261, 24);
            this.tab.Name = "tab";
            this.tab.SelectedTabPage = this.Adresse;
            this.tab.Size = new System.Drawing.Size(1032, 897);
            this.tab.TabPages.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.Adresse,
            this.Extras,
            this.Vorgang,
            this.AuftragAdresse,
            this.AdresseAdressliste,
            this.AuftragGemarkung,
            this.Umsätze});
            // 
            // Adresse
            // 
            resources.ApplyResources(this.Adresse, "Adresse");
            this.Adresse.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2});
            this.Adresse.Location = new System.Drawing.Point(0, 0);
            this.Adresse.Name = "Adresse";
            this.Adresse.Size = new System.Drawing.Size(1008, 850);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.panel1;
            resources.ApplyResources(this.layoutControlItem2, "layoutControlItem2");
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(1008, 850);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // Extras
            // 
            resources.ApplyResources(this.Extras, "Extras");
            this.Extras.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem63});
            this.Extras.Location = new System.Drawing.Point(0, 0);
            this.Extras.Name = "Extras";
            this.Extras.Size = new System.Drawing.Size(1008, 850);
            // 
            // layoutControlItem63
            // 
            this.layoutControlItem63.Control = this.panelControl1;
            this.layoutControlItem63.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem63.MinSize = new System.Drawing.Size(572, 1);
            this.layoutControlItem63.Name = "layoutControlItem63";
            this.layoutControlItem63.Size = new System.Drawing.Size(1008, 850);
            this.layoutControlItem63.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem63.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem63.TextVisible = false;
            // 
            // Vorgang
            // 
            resources.ApplyResources(this.Vorgang, "Vorgang");
            this.Vorgang.Location = new System.Drawing.Point(0, 0);
            this.Vorgang.Name = "Vorgang";
            this.Vorgang.Size = new System.Drawing.Size(1008, 850);
            // 
            // AuftragAdresse
            // 
            resources.ApplyResources(this.AuftragAdresse, "AuftragAdresse");
            this.AuftragAdresse.Location = new System.Drawing.Point(0, 0);
            this.AuftragAdresse.Name = "AuftragAdresse";
            this.AuftragAdresse.Size = new System.Drawing.Size(1008, 850);
            // 
            // AdresseAdressliste
            // 
            resources.ApplyResources(this.AdresseAdressliste, "AdresseAdressliste");
            this.AdresseAdressliste.Location = new System.Drawing.Point(0, 0);
            this.AdresseAdressliste.Name = "AdresseAdressliste";
            this.AdresseAdressliste.Size = new System.Drawing.Size(1008, 850);
            // 
            // AuftragGemarkung
            // 
            resources.ApplyResources(this.AuftragGemarkung, "AuftragGemarkung");
            this.AuftragGemarkung.Location = new System.Drawing.Point(0, 0);
            this.AuftragGemarkung.Name = "AuftragGemarkung";
            this.AuftragGemarkung.Size = new System.Drawing.Size(1008, 850);
            // 
            // Umsätze
            // 
            resources.ApplyResources(this.Umsätze, "Umsätze");
            this.Umsätze.Location = new System.Drawing.Point(0, 0);
            this.Umsätze.Name = "Umsätze";
            this.Umsätze.Size = new System.Drawing.Size(1008, 850);
            // 
            // layoutControlItemZusammenfassung
            // 
            this.layoutControlItemZusammenfassung.Control = this.gbCheckBox1;
            resources.ApplyResources(this.layoutControlItemZusammenfassung, "layoutControlItemZusammenfassung");
            this.layoutControlItemZusammenfassung.Location = new System.Drawing.Point(1159, 0);
            this.layoutControlItemZusammenfassung.Name = "layoutControlItemZusammenfassung";
            this.layoutControlItemZusammenfassung.Size = new System.Drawing.Size(134, 24);
            this.layoutControlItemZusammenfassung.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemZusammenfassung.TextVisible = false;
            this.layoutControlItemZusammenfassung.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            resources.ApplyResources(this.emptySpaceItem5, "emptySpaceItem5");
            this.emptySpaceItem5.Location = new System.Drawing.Point(261, 0);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(898, 24);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem60
            // 
            this.layoutControlItem60.Control = this.adressTree;
            this.layoutControlItem60.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem60.Name = "layoutControlItem60";
            this.layoutControlItem60.Size = new System.Drawing.Size(251, 921);
            this.layoutControlItem60.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem60.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.IsCollapsible = DevExpress.Utils.DefaultBoolean.True;
            this.splitterItem1.Location = new System.Drawing.Point(251, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.ResizeMode = DevExpress.XtraLayout.SplitterItemResizeMode.Aside;
            this.splitterItem1.Size = new System.Drawing.Size(10, 921);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuPLZAutomatik});
            // 
            // menuPLZAutomatik
            // 
            this.menuPLZAutomatik.Checked = true;
            this.menuPLZAutomatik.Index = 0;
            resources.ApplyResources(this.menuPLZAutomatik, "menuPLZAutomatik");
            this.menuPLZAutomatik.Click += new System.EventHandler(this.menuPLZAutomatik_Click);
            // 
            // dockManager
            // 
            this.dockManager.DockingOptions.HidePanelsImmediately = DevExpress.XtraBars.Docking.Helpers.HidePanelsImmediatelyMode.Always;
            this.dockManager.DockingOptions.ShowCloseButton = false;
            this.dockManager.Form = this.panel2;
            this.dockManager.LayoutVersion = "4";
            this.dockManager.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.panelContainer1,
            this.panelContainer2});
            this.dockManager.TopZIndexControls.AddRange(new string[] {
            "DevExpress.XtraBars.BarDockControl",
            "System.Windows.Forms.StatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonStatusBar",
            "DevExpress.XtraBars.Ribbon.RibbonControl",
            "DevExpress.XtraBars.PanelControl"});
            // 
            // contextMenuStripPlzCheck
            // 
            this.contextMenuStripPlzCheck.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pLZAutomatikToolStripMenuItem});
            this.contextMenuStripPlzCheck.Name = "contextMenuStripPlzCheck";
            resources.ApplyResources(this.contextMenuStripPlzCheck, "contextMenuStripPlzCheck");
            // 
            // pLZAutomatikToolStripMenuItem
            // 
            this.pLZAutomatikToolStripMenuItem.Name = "pLZAutomatikToolStripMenuItem";
            resources.ApplyResources(this.pLZAutomatikToolStripMenuItem, "pLZAutomatikToolStripMenuItem");
            // 
            // dockPanelKeyboardNavigator1
            // 
            this.dockPanelKeyboardNavigator1.DockManager = this.dockManager;
            // 
            // controlPathProvider1
            // 
            this.controlPathProvider1.PrefixName = ClipboardTableName;
            // 
            // autoGridColumnInitializerKommunikation
            // 
            this.autoGridColumnInitializerKommunikation.ColumnNamesToRemove = new string[] {
        "#Adresse",
        "ID"};
            this.autoGridColumnInitializerKommunikation.GridControl = this.gridControlKontaktdaten;
            // 
            // popupMenu1
            // 
            this.popupMenu1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemTelephone),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemHandy),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemFax),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemEmail),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemInternet),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemStandard, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItemLöschen)});
            this.popupMenu1.Manager = this.barManager1;
            this.popupMenu1.Name = "popupMenu1";
            // 
            // barButtonItemTelephone
            // 
            resources.ApplyResources(this.barButtonItemTelephone, "barButtonItemTelephone");
            this.barButtonItemTelephone.Id = 1;
            this.barButtonItemTelephone.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItemTelephone.ImageOptions.Image")));
            this.barButtonItemTelephone.Name = "barButtonItemTelephone";
            // 
            // barButtonItemHandy
            // 
            resources.ApplyResources(this.barButtonItemHandy, "barButtonItemHandy");
            this.barButtonItemHandy.Id = 2;
            this.barButtonItemHandy.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItemHandy.ImageOptions.Image")));
            this.barButtonItemHandy.Name = "barButtonItemHandy";
            // 
            // barButtonItemFax
            // 
            resources.ApplyResources(this.barButtonItemFax, "barButtonItemFax");
            this.barButtonItemFax.Id = 3;
            this.barButtonItemFax.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItemFax.ImageOptions.Image")));
            this.barButtonItemFax.Name = "barButtonItemFax";
            // 
            // barButtonItemEmail
            // 
            resources.ApplyResources(this.barButtonItemEmail, "barButtonItemEmail");
            this.barButtonItemEmail.Id = 4;
            this.barButtonItemEmail.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItemEmail.ImageOptions.Image")));
            this.barButtonItemEmail.Name = "barButtonItemEmail";
            // 
            // barButtonItemInternet
            // 
            resources.ApplyResources(this.barButtonItemInternet, "barButtonItemInternet");
            this.barButtonItemInternet.Id = 5;
            this.barButtonItemInternet.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("barButtonItemInternet.ImageOptions.Image")));
            this.barButtonItemInternet.Name = "barButtonItemInternet";
            // 
            // barButtonItemStandard
            // 
            resources.ApplyResources(this.barButtonItemStandard, "barButtonItemStandard");
            this.barButtonItemStandard.Id = 6;
            this.barButtonItemStandard.Name = "barButtonItemStandard";
            // 
            // barButtonItemLöschen
            // 
            this.barButtonItemLöschen.Caption = "Löschen";
            this.barButtonItemLöschen.Id = 7;
            this.barButtonItemLöschen.Name = "barButtonItemLöschen";
            // 
            // barManager1
            // 
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.barButtonItemTelephone,
            this.barButtonItemHandy,
            this.barButtonItemFax,
            this.barButtonItemEmail,
            this.barButtonItemInternet,
            this.barButtonItemStandard,
            this.barButtonItemLöschen});
            this.barManager1.MaxItemId = 8;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            resources.ApplyResources(this.barDockControlTop, "barDockControlTop");
            this.barDockControlTop.Manager = this.barManager1;
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            resources.ApplyResources(this.barDockControlBottom, "barDockControlBottom");
            this.barDockControlBottom.Manager = this.barManager1;
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            resources.ApplyResources(this.barDockControlLeft, "barDockControlLeft");
            this.barDockControlLeft.Manager = this.barManager1;
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            resources.ApplyResources(this.barDockControlRight, "barDockControlRight");
            this.barDockControlRight.Manager = this.barManager1;
            // 
            // GBAdresse
            // 
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "GBAdresse";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl6)).EndInit();
            this.layoutControl6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textEditGeburtsName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditGeburtsOrt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditKontoNummer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.B2B.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditKundenNummer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEdiKreditrahmen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditBemerkung.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem47)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbCheckBox1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panel1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl3)).EndInit();
            this.panelControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl4)).EndInit();
            this.layoutControl4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textEditZusatz.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditBriefanrede.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPostfachOrt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPostfachPlz.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPostfach.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditOrt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditPlz.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditHausnr.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditStraße.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditNachname2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditVorname2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonEditNachname.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditVorname.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAbteilung.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditFirma.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditAnrede.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textEditKurzname.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem44)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPerson2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupOrt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem38)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem41)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem45)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupLand)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBundesland)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPostfach)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem51)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem46)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem48)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupPerson)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemTitel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAnredeCheck)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem34)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem39)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKurzname)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAnrede)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFirma)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAbteilung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupStraße)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemHausnr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemBriefanrede)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemFunktion)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemKonfiguration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemZusatz)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem49)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
            this.panelContainer2.ResumeLayout(false);
            this.dockPanelKontaktdaten.ResumeLayout(false);
            this.dockPanelKontaktdaten_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl7)).EndInit();
            this.layoutControl7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControlKontaktdaten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewKontaktdaten)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem50)).EndInit();
            this.dockPanel1.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl5)).EndInit();
            this.layoutControl5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControlXRechnung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem61)).EndInit();
            this.controlContainer1.ResumeLayout(false);
            this.panelContainer1.ResumeLayout(false);
            this.dockPanelNotizen.ResumeLayout(false);
            this.controlContainer3.ResumeLayout(false);
            this.dockPanelAdresseUserdaten.ResumeLayout(false);
            this.controlContainer4.ResumeLayout(false);
            this.dockPanelInfos.ResumeLayout(false);
            this.controlContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
            this.layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Datum_anonymisiert.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Datum_geändert.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Datum_angelegt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Datum_archiviert.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dauernd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Archiviert.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAnonymisiertAm)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAnonymisiertDurch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupInfo)).EndInit();
            this.groupInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl3)).EndInit();
            this.layoutControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Adresse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Extras)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem63)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Vorgang)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AuftragAdresse)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AdresseAdressliste)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AuftragGemarkung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Umsätze)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemZusammenfassung)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem60)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dockManager)).EndInit();
            this.contextMenuStripPlzCheck.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.popupMenu1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManagerDragDrop)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
