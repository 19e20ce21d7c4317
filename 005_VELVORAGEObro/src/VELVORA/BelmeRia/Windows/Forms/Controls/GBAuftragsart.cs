/*
 * Edits one order-type record in a tabbed detail control. The control covers the general fields,
 * an estimate preset kept as XML, a planning string, three selection grids and an
 * additional-order-data grid, each grid backed by its own query and repository. The constructor
 * sets licence- and permission-dependent visibility and creates the queries and repositories.
 * SetSelect loads the record into ds, copies the Schätzung and Planung columns out, sets each
 * query's AuftragsartId and reloads every grid. CheckAll and SaveChanges write the edited values
 * back to the row and repositories before the base class persists, and a year-change button
 * rewrites the number counters of every order type that has a per-year increment in one
 * transaction.
 */
namespace VELVORA.BelmeRia.Windows.Forms.Controls
{
    using Autofac;
    using DevExpress.Utils.DragDrop;
    using DevExpress.XtraEditors.Controls;
    using VELVORA.Core.Forms.Controls;
    using VELVORA.Core.Forms.Behaviors;
    using VELVORA.Core.Contracts.Settings;
    using VELVORA.Core.Forms.Settings;
    using VELVORA.BelmeRia.Contracts;
    using VELVORA.BelmeRia.DAL;
    using VELVORA.BelmeRia.DAL.Auftragsart;
    using VELVORA.BelmeRia.Data;
    using VELVORA.BelmeRia.Data.OleDb;
    using VELVORA.BelmeRia.Forms.Constants;
    using VELVORA.BelmeRia.Forms.Editors;
    using VELVORA.BelmeRia.ML;
    using VELVORA.BelmeRia.Reports;
    using VELVORA.BelmeRia.AuftragsartZusätzlicheAuftragsdaten.Dal;
    using VELVORA.BelmeRia.Auftragsarten.Models;
    using VELVORA.Core.Forms.Controls;
    using VELVORA.BelmeRia.Windows.Forms;
    using VELVORA.BelmeRia.Xml;
    using VELVORA.Core.Data;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using System.Xml;
    using DevExpress.XtraLayout;
    using DevExpress.XtraSplashScreen;
    using System.Drawing;
    using System.Linq;
    using VELVORA.Core.Data.Factory;
    using VELVORA.BelmeRia.Forms.Initializer;
    using VELVORA.Core.Security;
    using VELVORA.BelmeRia.BL;
    using VELVORA.BelmeRia.DAL.OleDb;
    using VELVORA.BelmeRia.XtraGrid;
    using DevExpress.Data;
    using VELVORA.Core.Forms.Controls.Columns;
    using VELVORA.BelmeRia.Forms;
    using System.ComponentModel;
    using VELVORA.BelmeRia.Forms.Models;
    using System.Xml.Serialization;
    using System.Data.OleDb;
    using System.Text;

    /// <summary>
    /// Besides the detail editing, it implements ISettingItemGenerator by handing out the grid
    /// layout items collected in settingsDict.
    /// </summary>
    public class GBAuftragsart : DetailListenDruckControl, ISettingItemGenerator
    {
        private Forms.Controls.GBTabPage tabPageAllgemein;
        private Forms.Controls.GBTabPage tabPageSchätzung;
        private Windows.Forms.Controls.GBLabel label11;
        private Windows.Forms.Controls.GBLabel gbLabel1;
        private Windows.Forms.Controls.GBLabel gbLabel2;
        private Windows.Forms.Controls.GBLabel gbLabel3;
        private Windows.Forms.Controls.GBLabel gbLabel4;
        private Windows.Forms.Controls.GBLabel gbLabel5;
        private Windows.Forms.Controls.GBLabel gbLabel6;
        private Windows.Forms.Controls.GBLabel gbLabel7;
        private Windows.Forms.Controls.GBLabel gbLabel8;
        private Windows.Forms.Controls.GBLabel gbLabel9;
        private Windows.Forms.Controls.GBLabel gbLabel10;
        private Core.Forms.Controls.GBTextBox Kurzname;
        private Core.Forms.Controls.GBTextBox nächste_Nummer;
        private Core.Forms.Controls.GBTextBox erste_Nummer;
        private Core.Forms.Controls.GBTextBox letzte_Nummer;
        private Core.Forms.Controls.GBTextBox Inkrement_je_Auftrag;
        private Core.Forms.Controls.GBTextBox Inkrement_je_Jahr;
        private Core.Forms.Controls.GBIntegerTextBox Sortierung;
        private Core.Forms.Controls.GBTextBox NAME;
        private Windows.Forms.Controls.GBComboBoxKonto KontoErlöskonto;
        private Windows.Forms.Controls.GBComboBoxAuftragsart AuftragsartAuftragsnummernzähler;
        private Core.Forms.Controls.GBCurrencyTextBox Nebenkosten;
        private Windows.Forms.Controls.GBLabel gbLabel11;
        private Windows.Forms.Controls.GBLabel gbLabel12;
        private Windows.Forms.Controls.GBLabel gbLabel13;
        private GBBasisListe liste;
        private TabControl tabControl1;
        /// <summary>
        /// Stays null until SetSchätzungToGrid runs from SetSelect; CheckAll, SaveChanges,
        /// SchätzVorbelegung and RefreshSchätzungsVorbelegung all use it, so a record must be
        /// selected first.
        /// </summary>
        private Schätzungsvorbelegung schätz = null;
        private AuftragsartVorgangsartQuery vorgangsartenQuery;
        private Core.Forms.Controls.ColorButton Farbe;
        private GBGroupBox groupBox1;
        private Core.Forms.Controls.GBButton gbButtonJahreswechsel;
        private Windows.Forms.Controls.GBLabel gbLabel14;
        private Forms.Controls.TypComboBox Abgabeart;
        private AuftragsartVorgangsartRepository vorgangsartenRepository;
        private Windows.Forms.Controls.GBLabel gbLabel15;
        private Windows.Forms.Controls.GBLabel gbLabel16;
        private Core.Forms.Controls.GBTextBox Finanzposition;
        private Windows.Forms.Controls.GBComboBoxFirma Firma;
        private Forms.Controls.TypComboBox Abteilung;
        private Windows.Forms.Controls.GBLabel gbLabel17;
        private Core.Forms.Controls.GBCheckBox gesperrt;
        private GBTabPage tabPageZusAuftragsdaten;
        private TabPage tabPagePlanung;
        private PlanungTreeControl Planung;
        private PlanungHelper planungHelper = new PlanungHelper();
        /// <summary>
        /// Backing field of Schätzungsstring; holds the estimate preset in its XML-serialized form,
        /// or null when the record has none.
        /// </summary>
        private string schätzungsstring;
        private TabPage tabPageVorgangsarten;
        private DevExpress.XtraGrid.GridControl gridControlVorgangsarten;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private AutoGridColumnInitializer autoGridColumnInitializerVorgangsarten;
        private DevExpress.XtraGrid.Columns.GridColumn colAuswahl;
        private DevExpress.XtraGrid.Columns.GridColumn colVorgangsartId;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private TabPage tabPageTätigkeitsarten;
        private DevExpress.XtraGrid.GridControl gridControlTätigkeitsarten;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewTätigkeitsarten;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTätigkeitsartenAuswahl;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditTätigkeitsartAuswahl;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnTätigkeitsart;
        private AuftragsartTätigkeitsartenQuery tätigkeitsartenQuery;
        private TabPage tabPageAbrechnenAls;
        private DevExpress.XtraGrid.GridControl gridControlAbrechnenAls;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewAbrechnenAls;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAbrechnenAlsAuswahl;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditMitarbeitergruppeAuswahl;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAbrechnenAls;
        private AutoGridColumnInitializer autoGridColumnInitializerTätigkeitsarten;
        private AuftragsartTätigkeitsartenRepository tätigkeitsartenRepository;
        private AuftragsartMitarbeitergruppeQuery mitarbeitergruppenQuery;
        private AuftragsartMitarbeitergruppeRepository mitarbeitergruppenRepository;
        private LayoutControl layoutControl1;
        private LayoutControlGroup Root;
        private DevExpress.XtraGrid.GridControl gridControlAuftragsdaten;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewAuftragsdaten;
        private LayoutControlItem layoutControlItem1;
        private AuftragsartZusätzlicheAuftragsdatenSelectQuery zusätzlicheAuftragsdatenSelectQuery;
        private AuftragsartZusätzlicheAuftragsdatenRepository zusätzlicheAuftragsdatenRepository;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManagerDragDrop;
        private System.ComponentModel.IContainer components;
        private DragDropEvents dragDropEvents1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAuftragsdatenName;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAuftragsdatenAnzeigen;
        private AutoGridColumnInitializer autoGridColumnInitializer1;
        private AutoGridColumnInitializer autoGridColumnInitializerAbrechnenAls;

        /// <summary>
        /// Initializes a new instance of the <see cref="GBAuftragsart"/> class.
        /// </summary>
        public GBAuftragsart()
        {
            // Everything after the design-mode return reaches BelmeRiaMain, GBDB.Instance or the
            // base combobox, which the return skips inside the designer.
            InitializeComponent();
            if (System.Windows.Forms.Designer.DesignMode)
                return;
            Abgabeart.ShowColor = false;
            // Must follow InitializeComponent because it walks the controls already placed on
            // tabPageAllgemein.
            setControlFont();
            EnableJahreswechsel();
            EnableFirma();
            SetAbgabeartVisible();
            SetFinanzpositionVisible();
            SetFilterInAuftragsartCombobox();
            InitSchätzungliste();
            // InitSettings needs the grid controls, and the Init calls after it create the queries
            // and repositories that SetSelect, HasChanges and SaveChanges use without null checks.
            InitSettings();
            InitVorgangsart();
            InitMitarbeitergruppen();
            InitTätigkeitsarten();
            InitZusätzlicheAuftragsarten();
        }

        /// <summary>
        /// Sets a policy manager on the additional-order-data view and creates its query and
        /// repository on the shared GBDB.Instance. The query is kept in a field so SetSelect can
        /// set its AuftragsartId before the repository loads.
        /// </summary>
        private void InitZusätzlicheAuftragsarten()
        {            
            var policy = new DefaultPolicyManager(new AuftragsartZusätzlicheAuftragsdatenPolicy());
            this.autoGridColumnInitializer1.AutoGridColumnManager.SetPolicyManager(this.gridViewAuftragsdaten,policy);
            zusätzlicheAuftragsdatenSelectQuery = new AuftragsartZusätzlicheAuftragsdatenSelectQuery();
            zusätzlicheAuftragsdatenRepository = new AuftragsartZusätzlicheAuftragsdatenRepository(GBDB.Instance, zusätzlicheAuftragsdatenSelectQuery);
            InitializeDragDropIndicator();
        }

        private void InitializeDragDropIndicator()
        {
            // Constructed only for its effect on dragDropEvents1, which the designer attached to
            // the additional-order-data view's drag-drop behaviour; no reference is kept.
            new DragDropEventsShowOneDropIndicator(this.dragDropEvents1);
        }

        private void InitTätigkeitsarten()
        {
            tätigkeitsartenQuery = new AuftragsartTätigkeitsartenQuery();
            tätigkeitsartenRepository = new AuftragsartTätigkeitsartenRepository(GBDB.Instance, tätigkeitsartenQuery);
            // Registers TätigkeitsartId under the key "#Tätigkeitsart" as a foreign-key column
            // before InitializeForFirstUsage calls InitColumns on this initializer.
            this.autoGridColumnInitializerTätigkeitsarten.AutoGridColumnManager.ForeignKeyColumnNames.Add("TätigkeitsartId", "#Tätigkeitsart");
            // Binds the Auswahl check editor to this view; the initializer object itself is not
            // stored.
            new CheckEditImmediateCloseEditorInitializer(this.repositoryItemCheckEditTätigkeitsartAuswahl, this.gridViewTätigkeitsarten);
        }


        private void InitMitarbeitergruppen()
        {
            mitarbeitergruppenQuery = new AuftragsartMitarbeitergruppeQuery();
            mitarbeitergruppenRepository = new AuftragsartMitarbeitergruppeRepository(GBDB.Instance, mitarbeitergruppenQuery);
            autoGridColumnInitializerAbrechnenAls.AutoGridColumnManager.ForeignKeyColumnNames.Add("MitarbeitergruppeId", "#Mitarbeitergruppe");
            new CheckEditImmediateCloseEditorInitializer(this.repositoryItemCheckEditMitarbeitergruppeAuswahl, this.gridViewAbrechnenAls);
        }

        private void InitVorgangsart()
        {
            vorgangsartenQuery = new AuftragsartVorgangsartQuery();
            vorgangsartenRepository = new AuftragsartVorgangsartRepository(GBDB.Instance, vorgangsartenQuery);
            autoGridColumnInitializerVorgangsarten.AutoGridColumnManager.ForeignKeyColumnNames.Add("VorgangsartId", "#Vorgangsart");
            new CheckEditImmediateCloseEditorInitializer(this.repositoryItemCheckEdit1, this.gridView1);
        }

        private void InitSchätzungliste()
        {
            // Maps the upper-case column names STUNDENINNEN and STUNDENAUSSEN, which are the
            // StundenInnen and StundenAussen columns of the estimate table, to localized headers,
            // falling back to the German text.
            this.liste.MappingHeaderTextHash.Add("STUNDENINNEN", ml.ml_string(4694, "Innenstunden"));
            this.liste.MappingHeaderTextHash.Add("STUNDENAUSSEN", ml.ml_string(4695, "Außenstunden"));
        }

        private void SetFilterInAuftragsartCombobox()
        {
            // Clears the inherited selection combobox filter and its locked-record filter, so
            // locked order types can also be picked.
            AuswahlComboBox.Filter = "";
            ((GBComboBoxAuftragsart)AuswahlComboBox).ResetGesperrtFilter();
        }

        private void EnableJahreswechsel()
        {
            // Name is "GBAuftragsart", so Substring(2) asks for the access right "Auftragsart".
            // The button is enabled only when that right, its Speichern entry and Erlaubt are all
            // present and true.
            GBZugriffsrecht zr = BelmeRiaMain.getZugriffsRecht(this.Name.Substring(2), true);
            gbButtonJahreswechsel.Enabled = zr != null && zr.Speichern != null && zr.Speichern.Erlaubt;
        }

        private void EnableFirma()
        {
            // The company selector is editable only when the BSMULTIN module is licensed.
            Firma.Enabled = BelmeRiaMain.LizenzManager.Module.BSMULTIN;
        }

        private void SetFinanzpositionVisible()
        {
            // Label and field share one visibility value, true when any one of the listed modules
            // is licensed.
            gbLabel16.Visible = Finanzposition.Visible = BelmeRiaMain.LizenzManager.Module.BSSAP
                || BelmeRiaMain.LizenzManager.Module.BSSAPBS || BelmeRiaMain.LizenzManager.Module.BSSAPMI
                || BelmeRiaMain.LizenzManager.Module.BSBENDA || BelmeRiaMain.LizenzManager.Module.BSKIRP
                || BelmeRiaMain.LizenzManager.Module.BSHH || BelmeRiaMain.LizenzManager.Module.BSHHD
                || BelmeRiaMain.LizenzManager.Module.BSXF || BelmeRiaMain.LizenzManager.Module.BSINFOMA;
        }

        private void SetAbgabeartVisible()
        {
            // Same pattern as Finanzposition, with a different set of licence modules deciding the
            // visibility of Abgabeart.
            gbLabel15.Visible = Abgabeart.Visible = BelmeRiaMain.LizenzManager.Module.BSAKDF
                                                    || BelmeRiaMain.LizenzManager.Module.BSSAPHIZ
                                                    || BelmeRiaMain.LizenzManager.Module.BSSAP || BelmeRiaMain.LizenzManager.Module.BSSAPMI
                                                    || BelmeRiaMain.LizenzManager.Module.BSHUEL || BelmeRiaMain.LizenzManager.Module.BSBENDA
                                                    || BelmeRiaMain.LizenzManager.Module.BSKIRP || BelmeRiaMain.LizenzManager.Module.BSXF
                                                    || BelmeRiaMain.LizenzManager.Module.BSINFOMA;
        }

        /// <summary>
        /// Fixed ID keys mapped to layout serializer items of the three selection grids;
        /// GetSettingsItem looks names up here and Generate returns the dictionary itself.
        /// </summary>
        private IDictionary<string, ISettingsItem> settingsDict = new Dictionary<string, ISettingsItem>();

        private void InitSettings()
        {
            settingsDict.Add("AD6567B7-665F-4B2A-A01B-A47127863529", new XtraSerializerSettingsItem(gridControlVorgangsarten, "AuftragsartVorgangsarten"));
            settingsDict.Add("56302AE3-52C8-4A97-A4A3-1BC2176FE38E", new XtraSerializerSettingsItem(gridControlAbrechnenAls, "AuftragsartMitarbeitergruppen"));
            settingsDict.Add("D8E79AB4-5169-4C76-93B8-DDEAFEAFDA6D", new XtraSerializerSettingsItem(gridControlTätigkeitsarten, "AuftragsartTätigkeitsarten"));
        }

        /// <summary>
        /// Column initialization runs after the base first-usage setup and relies on the
        /// foreign-key names the constructor registered.
        /// </summary>
        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();
            this.autoGridColumnInitializerVorgangsarten.InitColumns();
            this.autoGridColumnInitializerAbrechnenAls.InitColumns();
            this.autoGridColumnInitializerTätigkeitsarten.InitColumns();
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBAuftragsart));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPageAllgemein = new VELVORA.BelmeRia.Windows.Forms.Controls.GBTabPage();
			this.gesperrt = new VELVORA.Core.Forms.Controls.GBCheckBox();
			this.Abteilung = new VELVORA.BelmeRia.Windows.Forms.Controls.TypComboBox();
			this.gbLabel17 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBLabel();
			this.Firma = new VELVORA.BelmeRia.Windows.Forms.Controls.GBComboBoxFirma();
			this.Finanzposition = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.gbLabel16 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBLabel();
			this.Abgabeart = new VELVORA.BelmeRia.Windows.Forms.Controls.TypComboBox();
			this.gbLabel15 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBLabel();
			this.groupBox1 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBGroupBox();
			this.gbLabel14 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBLabel();
			this.gbButtonJahreswechsel = new VELVORA.Core.Forms.Controls.GBButton();
			this.Farbe = new VELVORA.Core.Forms.Controls.ColorButton();
			this.NAME = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.AuftragsartAuftragsnummernzähler = new VELVORA.BelmeRia.Windows.Forms.Controls.GBComboBoxAuftragsart();
			this.Sortierung = new VELVORA.Core.Forms.Controls.GBIntegerTextBox();
			this.Inkrement_je_Jahr = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Inkrement_je_Auftrag = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.letzte_Nummer = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.erste_Nummer = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.nächste_Nummer = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.Kurzname = new VELVORA.Core.Forms.Controls.GBTextBox();
			this.KontoErlöskonto = new VELVORA.BelmeRia.Windows.Forms.Controls.GBComboBoxKonto();
			this.gbLabel10 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBLabel();
			this.gbLabel9 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBLabel();
			this.gbLabel8 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBLabel();
			this.gbLabel7 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBLabel();
			this.gbLabel6 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBLabel();
			this.gbLabel4 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBLabel();
			this.gbLabel3 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBLabel();
			this.gbLabel2 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBLabel();
			this.gbLabel1 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBLabel();
			this.label11 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBLabel();
			this.gbLabel13 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBLabel();
			this.gbLabel5 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBLabel();
			this.tabPageSchätzung = new VELVORA.BelmeRia.Windows.Forms.Controls.GBTabPage();
			this.liste = new VELVORA.BelmeRia.Windows.Forms.Controls.GBBasisListe();
			this.gbLabel12 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBLabel();
			this.Nebenkosten = new VELVORA.Core.Forms.Controls.GBCurrencyTextBox();
			this.gbLabel11 = new VELVORA.BelmeRia.Windows.Forms.Controls.GBLabel();
			this.tabPageZusAuftragsdaten = new VELVORA.BelmeRia.Windows.Forms.Controls.GBTabPage();
			this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
			this.gridControlAuftragsdaten = new DevExpress.XtraGrid.GridControl();
			this.gridViewAuftragsdaten = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnAuftragsdatenName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumnAuftragsdatenAnzeigen = new DevExpress.XtraGrid.Columns.GridColumn();
			this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
			this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
			this.tabPagePlanung = new System.Windows.Forms.TabPage();
			this.Planung = new VELVORA.BelmeRia.Windows.Forms.Controls.PlanungTreeControl();
			this.tabPageVorgangsarten = new System.Windows.Forms.TabPage();
			this.gridControlVorgangsarten = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colAuswahl = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.colVorgangsartId = new DevExpress.XtraGrid.Columns.GridColumn();
			this.tabPageTätigkeitsarten = new System.Windows.Forms.TabPage();
			this.gridControlTätigkeitsarten = new DevExpress.XtraGrid.GridControl();
			this.gridViewTätigkeitsarten = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnTätigkeitsartenAuswahl = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemCheckEditTätigkeitsartAuswahl = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.gridColumnTätigkeitsart = new DevExpress.XtraGrid.Columns.GridColumn();
			this.tabPageAbrechnenAls = new System.Windows.Forms.TabPage();
			this.gridControlAbrechnenAls = new DevExpress.XtraGrid.GridControl();
			this.gridViewAbrechnenAls = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumnAbrechnenAlsAuswahl = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemCheckEditMitarbeitergruppeAuswahl = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.gridColumnAbrechnenAls = new DevExpress.XtraGrid.Columns.GridColumn();
			this.autoGridColumnInitializerVorgangsarten = new VELVORA.BelmeRia.XtraGrid.AutoGridColumnInitializer();
			this.autoGridColumnInitializerTätigkeitsarten = new VELVORA.BelmeRia.XtraGrid.AutoGridColumnInitializer();
			this.autoGridColumnInitializerAbrechnenAls = new VELVORA.BelmeRia.XtraGrid.AutoGridColumnInitializer();
			this.behaviorManagerDragDrop = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
			this.dragDropEvents1 = new DevExpress.Utils.DragDrop.DragDropEvents(this.components);
			this.autoGridColumnInitializer1 = new VELVORA.BelmeRia.XtraGrid.AutoGridColumnInitializer();
			((System.ComponentModel.ISupportInitialize)(this.radioÜbersicht.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBoxDruckausgabe)).BeginInit();
			this.groupBoxDruckausgabe.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.radioDetail.Properties)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPageAllgemein.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gesperrt.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.tabPageSchätzung.SuspendLayout();
			this.tabPageZusAuftragsdaten.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlAuftragsdaten)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewAuftragsdaten)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
			this.tabPagePlanung.SuspendLayout();
			this.tabPageVorgangsarten.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlVorgangsarten)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
			this.tabPageTätigkeitsarten.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlTätigkeitsarten)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewTätigkeitsarten)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditTätigkeitsartAuswahl)).BeginInit();
			this.tabPageAbrechnenAls.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridControlAbrechnenAls)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewAbrechnenAls)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditMitarbeitergruppeAuswahl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.behaviorManagerDragDrop)).BeginInit();
			this.SuspendLayout();
			// 
			// radioÜbersicht
			// 
			this.radioÜbersicht.TabStop = false;
			// 
			// groupBoxDruckausgabe
			// 
			resources.ApplyResources(this.groupBoxDruckausgabe, "groupBoxDruckausgabe");
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPageAllgemein);
			this.tabControl1.Controls.Add(this.tabPageSchätzung);
			this.tabControl1.Controls.Add(this.tabPageZusAuftragsdaten);
			this.tabControl1.Controls.Add(this.tabPagePlanung);
			this.tabControl1.Controls.Add(this.tabPageVorgangsarten);
			this.tabControl1.Controls.Add(this.tabPageTätigkeitsarten);
			this.tabControl1.Controls.Add(this.tabPageAbrechnenAls);
			resources.ApplyResources(this.tabControl1, "tabControl1");
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			// 
			// tabPageAllgemein
			// 
			this.tabPageAllgemein.Controls.Add(this.gesperrt);
			this.tabPageAllgemein.Controls.Add(this.Abteilung);
			this.tabPageAllgemein.Controls.Add(this.gbLabel17);
			this.tabPageAllgemein.Controls.Add(this.Firma);
			this.tabPageAllgemein.Controls.Add(this.Finanzposition);
			this.tabPageAllgemein.Controls.Add(this.gbLabel16);
			this.tabPageAllgemein.Controls.Add(this.Abgabeart);
			this.tabPageAllgemein.Controls.Add(this.gbLabel15);
			this.tabPageAllgemein.Controls.Add(this.groupBox1);
			this.tabPageAllgemein.Controls.Add(this.Farbe);
			this.tabPageAllgemein.Controls.Add(this.NAME);
			this.tabPageAllgemein.Controls.Add(this.AuftragsartAuftragsnummernzähler);
			this.tabPageAllgemein.Controls.Add(this.Sortierung);
			this.tabPageAllgemein.Controls.Add(this.Inkrement_je_Jahr);
			this.tabPageAllgemein.Controls.Add(this.Inkrement_je_Auftrag);
			this.tabPageAllgemein.Controls.Add(this.letzte_Nummer);
			this.tabPageAllgemein.Controls.Add(this.erste_Nummer);
			this.tabPageAllgemein.Controls.Add(this.nächste_Nummer);
			this.tabPageAllgemein.Controls.Add(this.Kurzname);
			this.tabPageAllgemein.Controls.Add(this.KontoErlöskonto);
			this.tabPageAllgemein.Controls.Add(this.gbLabel10);
			this.tabPageAllgemein.Controls.Add(this.gbLabel9);
			this.tabPageAllgemein.Controls.Add(this.gbLabel8);
			this.tabPageAllgemein.Controls.Add(this.gbLabel7);
			this.tabPageAllgemein.Controls.Add(this.gbLabel6);
			this.tabPageAllgemein.Controls.Add(this.gbLabel4);
			this.tabPageAllgemein.Controls.Add(this.gbLabel3);
			this.tabPageAllgemein.Controls.Add(this.gbLabel2);
			this.tabPageAllgemein.Controls.Add(this.gbLabel1);
			this.tabPageAllgemein.Controls.Add(this.label11);
			this.tabPageAllgemein.Controls.Add(this.gbLabel13);
			this.tabPageAllgemein.Controls.Add(this.gbLabel5);
			resources.ApplyResources(this.tabPageAllgemein, "tabPageAllgemein");
			this.tabPageAllgemein.Name = "tabPageAllgemein";
			this.tabPageAllgemein.UseVisualStyleBackColor = true;
			// 
			// gesperrt
			// 
			this.gesperrt.Checked = false;
			resources.ApplyResources(this.gesperrt, "gesperrt");
			this.gesperrt.Name = "gesperrt";
			this.gesperrt.Properties.Caption = resources.GetString("gesperrt.Properties.Caption");
			this.gesperrt.Properties.ValueGrayed = false;
			this.gesperrt.ThreeState = false;
			this.gesperrt.UseVisualStyleBackColor = true;
			// 
			// Abteilung
			// 
			resources.ApplyResources(this.Abteilung, "Abteilung");
			this.Abteilung.Name = "Abteilung";
			this.Abteilung.ShowColor = false;
			this.Abteilung.Typ = "Abteilung";
			// 
			// gbLabel17
			// 
			resources.ApplyResources(this.gbLabel17, "gbLabel17");
			this.gbLabel17.Name = "gbLabel17";
			// 
			// Firma
			// 
			resources.ApplyResources(this.Firma, "Firma");
			this.Firma.Name = "Firma";
			this.Firma.ShowColor = false;
			this.Firma.Typ = "Firma";
			// 
			// Finanzposition
			// 
			resources.ApplyResources(this.Finanzposition, "Finanzposition");
			this.Finanzposition.Name = "Finanzposition";
			this.Finanzposition.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// gbLabel16
			// 
			resources.ApplyResources(this.gbLabel16, "gbLabel16");
			this.gbLabel16.Name = "gbLabel16";
			// 
			// Abgabeart
			// 
			resources.ApplyResources(this.Abgabeart, "Abgabeart");
			this.Abgabeart.Name = "Abgabeart";
			this.Abgabeart.Typ = "Abgabeart";
			// 
			// gbLabel15
			// 
			resources.ApplyResources(this.gbLabel15, "gbLabel15");
			this.gbLabel15.Name = "gbLabel15";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.gbLabel14);
			this.groupBox1.Controls.Add(this.gbButtonJahreswechsel);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			// 
			// gbLabel14
			// 
			resources.ApplyResources(this.gbLabel14, "gbLabel14");
			this.gbLabel14.Name = "gbLabel14";
			// 
			// gbButtonJahreswechsel
			// 
			resources.ApplyResources(this.gbButtonJahreswechsel, "gbButtonJahreswechsel");
			this.gbButtonJahreswechsel.Name = "gbButtonJahreswechsel";
			this.gbButtonJahreswechsel.UseVisualStyleBackColor = false;
			this.gbButtonJahreswechsel.Click += new System.EventHandler(this.gbButtonJahreswechsel_Click);
			// 
			// Farbe
			// 
			resources.ApplyResources(this.Farbe, "Farbe");
			this.Farbe.Name = "Farbe";
			// 
			// NAME
			// 
			resources.ApplyResources(this.NAME, "NAME");
			this.NAME.Name = "NAME";
			this.NAME.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// AuftragsartAuftragsnummernzähler
			// 
			resources.ApplyResources(this.AuftragsartAuftragsnummernzähler, "AuftragsartAuftragsnummernzähler");
			this.AuftragsartAuftragsnummernzähler.Name = "AuftragsartAuftragsnummernzähler";
			this.AuftragsartAuftragsnummernzähler.Typ = "Auftragsart";
			// 
			// Sortierung
			// 
			resources.ApplyResources(this.Sortierung, "Sortierung");
			this.Sortierung.Name = "Sortierung";
			this.Sortierung.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Inkrement_je_Jahr
			// 
			resources.ApplyResources(this.Inkrement_je_Jahr, "Inkrement_je_Jahr");
			this.Inkrement_je_Jahr.Name = "Inkrement_je_Jahr";
			this.Inkrement_je_Jahr.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// Inkrement_je_Auftrag
			// 
			resources.ApplyResources(this.Inkrement_je_Auftrag, "Inkrement_je_Auftrag");
			this.Inkrement_je_Auftrag.Name = "Inkrement_je_Auftrag";
			this.Inkrement_je_Auftrag.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// letzte_Nummer
			// 
			resources.ApplyResources(this.letzte_Nummer, "letzte_Nummer");
			this.letzte_Nummer.Name = "letzte_Nummer";
			this.letzte_Nummer.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// erste_Nummer
			// 
			resources.ApplyResources(this.erste_Nummer, "erste_Nummer");
			this.erste_Nummer.Name = "erste_Nummer";
			this.erste_Nummer.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// nächste_Nummer
			// 
			resources.ApplyResources(this.nächste_Nummer, "nächste_Nummer");
			this.nächste_Nummer.Name = "nächste_Nummer";
			this.nächste_Nummer.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			this.nächste_Nummer.Leave += new System.EventHandler(this.nächste_Nummer_Leave);
			// 
			// Kurzname
			// 
			resources.ApplyResources(this.Kurzname, "Kurzname");
			this.Kurzname.Name = "Kurzname";
			this.Kurzname.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// KontoErlöskonto
			// 
			resources.ApplyResources(this.KontoErlöskonto, "KontoErlöskonto");
			this.KontoErlöskonto.KontoFilter = VELVORA.BelmeRia.Forms.Editors.KontoFilterTyp.Invalid;
			this.KontoErlöskonto.KontoType = VELVORA.BelmeRia.Contracts.KontoTyp.Erlöskonto;
			this.KontoErlöskonto.Name = "KontoErlöskonto";
			this.KontoErlöskonto.Typ = "Konto";
			// 
			// gbLabel10
			// 
			resources.ApplyResources(this.gbLabel10, "gbLabel10");
			this.gbLabel10.Name = "gbLabel10";
			// 
			// gbLabel9
			// 
			resources.ApplyResources(this.gbLabel9, "gbLabel9");
			this.gbLabel9.Name = "gbLabel9";
			// 
			// gbLabel8
			// 
			resources.ApplyResources(this.gbLabel8, "gbLabel8");
			this.gbLabel8.Name = "gbLabel8";
			// 
			// gbLabel7
			// 
			resources.ApplyResources(this.gbLabel7, "gbLabel7");
			this.gbLabel7.Name = "gbLabel7";
			// 
			// gbLabel6
			// 
			resources.ApplyResources(this.gbLabel6, "gbLabel6");
			this.gbLabel6.Name = "gbLabel6";
			// 
			// gbLabel4
			// 
			resources.ApplyResources(this.gbLabel4, "gbLabel4");
			this.gbLabel4.Name = "gbLabel4";
			// 
			// gbLabel3
			// 
			resources.ApplyResources(this.gbLabel3, "gbLabel3");
			this.gbLabel3.Name = "gbLabel3";
			// 
			// gbLabel2
			// 
			resources.ApplyResources(this.gbLabel2, "gbLabel2");
			this.gbLabel2.Name = "gbLabel2";
			// 
			// gbLabel1
			// 
			resources.ApplyResources(this.gbLabel1, "gbLabel1");
			this.gbLabel1.Name = "gbLabel1";
			// 
			// label11
			// 
			resources.ApplyResources(this.label11, "label11");
			this.label11.Name = "label11";
			// 
			// gbLabel13
			// 
			resources.ApplyResources(this.gbLabel13, "gbLabel13");
			this.gbLabel13.Name = "gbLabel13";
			// 
			// gbLabel5
			// 
			resources.ApplyResources(this.gbLabel5, "gbLabel5");
			this.gbLabel5.Name = "gbLabel5";
			// 
			// tabPageSchätzung
			// 
			this.tabPageSchätzung.Controls.Add(this.liste);
			this.tabPageSchätzung.Controls.Add(this.gbLabel12);
			this.tabPageSchätzung.Controls.Add(this.Nebenkosten);
			this.tabPageSchätzung.Controls.Add(this.gbLabel11);
			resources.ApplyResources(this.tabPageSchätzung, "tabPageSchätzung");
			this.tabPageSchätzung.Name = "tabPageSchätzung";
			this.tabPageSchätzung.UseVisualStyleBackColor = true;
			// 
			// liste
			// 
			resources.ApplyResources(this.liste, "liste");
			this.liste.EnableAnsichten = false;
			this.liste.Name = "liste";
			// 
			// gbLabel12
			// 
			resources.ApplyResources(this.gbLabel12, "gbLabel12");
			this.gbLabel12.Name = "gbLabel12";
			// 
			// Nebenkosten
			// 
			resources.ApplyResources(this.Nebenkosten, "Nebenkosten");
			this.Nebenkosten.Format = "C";
			this.Nebenkosten.Name = "Nebenkosten";
			this.Nebenkosten.PromptForeColor = System.Drawing.SystemColors.ControlDark;
			// 
			// gbLabel11
			// 
			resources.ApplyResources(this.gbLabel11, "gbLabel11");
			this.gbLabel11.Name = "gbLabel11";
			// 
			// tabPageZusAuftragsdaten
			// 
			this.tabPageZusAuftragsdaten.Controls.Add(this.layoutControl1);
			resources.ApplyResources(this.tabPageZusAuftragsdaten, "tabPageZusAuftragsdaten");
			this.tabPageZusAuftragsdaten.Name = "tabPageZusAuftragsdaten";
			this.tabPageZusAuftragsdaten.UseVisualStyleBackColor = true;
			// 
			// layoutControl1
			// 
			this.layoutControl1.Controls.Add(this.gridControlAuftragsdaten);
			resources.ApplyResources(this.layoutControl1, "layoutControl1");
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.Root = this.Root;
			// 
			// gridControlAuftragsdaten
			// 
			resources.ApplyResources(this.gridControlAuftragsdaten, "gridControlAuftragsdaten");
			this.gridControlAuftragsdaten.MainView = this.gridViewAuftragsdaten;
			this.gridControlAuftragsdaten.Name = "gridControlAuftragsdaten";
			this.gridControlAuftragsdaten.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewAuftragsdaten});
			this.behaviorManagerDragDrop.SetBehaviors(this.gridViewAuftragsdaten, new DevExpress.Utils.Behaviors.Behavior[] {
            DevExpress.Utils.DragDrop.DragDropBehavior.Create(typeof(DevExpress.XtraGrid.Extensions.ColumnViewDragDropSource), true, true, true, true, this.dragDropEvents1)});
			this.gridViewAuftragsdaten.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnAuftragsdatenName,
            this.gridColumnAuftragsdatenAnzeigen});
			this.gridViewAuftragsdaten.GridControl = this.gridControlAuftragsdaten;
			this.gridViewAuftragsdaten.Name = "gridViewAuftragsdaten";
			this.gridViewAuftragsdaten.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridViewAuftragsdaten.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			// 
			// gridColumnAuftragsdatenName
			// 
			resources.ApplyResources(this.gridColumnAuftragsdatenName, "gridColumnAuftragsdatenName");
			this.gridColumnAuftragsdatenName.FieldName = "Name";
			this.gridColumnAuftragsdatenName.Name = "gridColumnAuftragsdatenName";
			this.gridColumnAuftragsdatenName.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			// 
			// gridColumnAuftragsdatenAnzeigen
			// 
			resources.ApplyResources(this.gridColumnAuftragsdatenAnzeigen, "gridColumnAuftragsdatenAnzeigen");
			this.gridColumnAuftragsdatenAnzeigen.FieldName = "Anzeigen";
			this.gridColumnAuftragsdatenAnzeigen.Name = "gridColumnAuftragsdatenAnzeigen";
			this.gridColumnAuftragsdatenAnzeigen.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
			this.Root.Name = "Root";
			this.Root.Size = new System.Drawing.Size(778, 478);
			this.Root.TextVisible = false;
			// 
			// layoutControlItem1
			// 
			this.layoutControlItem1.Control = this.gridControlAuftragsdaten;
			this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem1.Name = "layoutControlItem1";
			this.layoutControlItem1.Size = new System.Drawing.Size(758, 458);
			this.layoutControlItem1.TextVisible = false;
			// 
			// tabPagePlanung
			// 
			this.tabPagePlanung.Controls.Add(this.Planung);
			resources.ApplyResources(this.tabPagePlanung, "tabPagePlanung");
			this.tabPagePlanung.Name = "tabPagePlanung";
			this.tabPagePlanung.UseVisualStyleBackColor = true;
			// 
			// Planung
			// 
			resources.ApplyResources(this.Planung, "Planung");
			this.Planung.Name = "Planung";
			this.Planung.Planungstring = resources.GetString("Planung.Planungstring");
			// 
			// tabPageVorgangsarten
			// 
			this.tabPageVorgangsarten.Controls.Add(this.gridControlVorgangsarten);
			resources.ApplyResources(this.tabPageVorgangsarten, "tabPageVorgangsarten");
			this.tabPageVorgangsarten.Name = "tabPageVorgangsarten";
			this.tabPageVorgangsarten.UseVisualStyleBackColor = true;
			// 
			// gridControlVorgangsarten
			// 
			resources.ApplyResources(this.gridControlVorgangsarten, "gridControlVorgangsarten");
			this.gridControlVorgangsarten.MainView = this.gridView1;
			this.gridControlVorgangsarten.Name = "gridControlVorgangsarten";
			this.gridControlVorgangsarten.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1});
			this.gridControlVorgangsarten.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAuswahl,
            this.colVorgangsartId});
			this.gridView1.GridControl = this.gridControlVorgangsarten;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridView1.OptionsBehavior.AutoPopulateColumns = false;
			this.gridView1.OptionsView.ColumnAutoWidth = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colVorgangsartId, DevExpress.Data.ColumnSortOrder.Ascending)});
			// 
			// colAuswahl
			// 
			this.colAuswahl.ColumnEdit = this.repositoryItemCheckEdit1;
			this.colAuswahl.FieldName = "Auswahl";
			this.colAuswahl.Name = "colAuswahl";
			resources.ApplyResources(this.colAuswahl, "colAuswahl");
			// 
			// repositoryItemCheckEdit1
			// 
			resources.ApplyResources(this.repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
			this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
			// 
			// colVorgangsartId
			// 
			resources.ApplyResources(this.colVorgangsartId, "colVorgangsartId");
			this.colVorgangsartId.FieldName = "VorgangsartId";
			this.colVorgangsartId.Name = "colVorgangsartId";
			this.colVorgangsartId.OptionsColumn.AllowEdit = false;
			this.colVorgangsartId.OptionsColumn.ReadOnly = true;
			// 
			// tabPageTätigkeitsarten
			// 
			this.tabPageTätigkeitsarten.Controls.Add(this.gridControlTätigkeitsarten);
			resources.ApplyResources(this.tabPageTätigkeitsarten, "tabPageTätigkeitsarten");
			this.tabPageTätigkeitsarten.Name = "tabPageTätigkeitsarten";
			this.tabPageTätigkeitsarten.UseVisualStyleBackColor = true;
			// 
			// gridControlTätigkeitsarten
			// 
			resources.ApplyResources(this.gridControlTätigkeitsarten, "gridControlTätigkeitsarten");
			this.gridControlTätigkeitsarten.MainView = this.gridViewTätigkeitsarten;
			this.gridControlTätigkeitsarten.Name = "gridControlTätigkeitsarten";
			this.gridControlTätigkeitsarten.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEditTätigkeitsartAuswahl});
			this.gridControlTätigkeitsarten.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewTätigkeitsarten});
			// 
			// gridViewTätigkeitsarten
			// 
			this.gridViewTätigkeitsarten.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnTätigkeitsartenAuswahl,
            this.gridColumnTätigkeitsart});
			this.gridViewTätigkeitsarten.GridControl = this.gridControlTätigkeitsarten;
			this.gridViewTätigkeitsarten.Name = "gridViewTätigkeitsarten";
			this.gridViewTätigkeitsarten.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridViewTätigkeitsarten.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridViewTätigkeitsarten.OptionsBehavior.AutoPopulateColumns = false;
			this.gridViewTätigkeitsarten.OptionsView.ColumnAutoWidth = false;
			this.gridViewTätigkeitsarten.OptionsView.ShowGroupPanel = false;
			this.gridViewTätigkeitsarten.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnTätigkeitsart, DevExpress.Data.ColumnSortOrder.Ascending)});
			// 
			// gridColumnTätigkeitsartenAuswahl
			// 
			resources.ApplyResources(this.gridColumnTätigkeitsartenAuswahl, "gridColumnTätigkeitsartenAuswahl");
			this.gridColumnTätigkeitsartenAuswahl.ColumnEdit = this.repositoryItemCheckEditTätigkeitsartAuswahl;
			this.gridColumnTätigkeitsartenAuswahl.FieldName = "Auswahl";
			this.gridColumnTätigkeitsartenAuswahl.Name = "gridColumnTätigkeitsartenAuswahl";
			// 
			// repositoryItemCheckEditTätigkeitsartAuswahl
			// 
			resources.ApplyResources(this.repositoryItemCheckEditTätigkeitsartAuswahl, "repositoryItemCheckEditTätigkeitsartAuswahl");
			this.repositoryItemCheckEditTätigkeitsartAuswahl.Name = "repositoryItemCheckEditTätigkeitsartAuswahl";
			// 
			// gridColumnTätigkeitsart
			// 
			resources.ApplyResources(this.gridColumnTätigkeitsart, "gridColumnTätigkeitsart");
			this.gridColumnTätigkeitsart.FieldName = "TätigkeitsartId";
			this.gridColumnTätigkeitsart.Name = "gridColumnTätigkeitsart";
			this.gridColumnTätigkeitsart.OptionsColumn.AllowEdit = false;
			this.gridColumnTätigkeitsart.OptionsColumn.ReadOnly = true;
			// 
			// tabPageAbrechnenAls
			// 
			this.tabPageAbrechnenAls.Controls.Add(this.gridControlAbrechnenAls);
			resources.ApplyResources(this.tabPageAbrechnenAls, "tabPageAbrechnenAls");
			this.tabPageAbrechnenAls.Name = "tabPageAbrechnenAls";
			this.tabPageAbrechnenAls.UseVisualStyleBackColor = true;
			// 
			// gridControlAbrechnenAls
			// 
			resources.ApplyResources(this.gridControlAbrechnenAls, "gridControlAbrechnenAls");
			this.gridControlAbrechnenAls.MainView = this.gridViewAbrechnenAls;
			this.gridControlAbrechnenAls.Name = "gridControlAbrechnenAls";
			this.gridControlAbrechnenAls.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEditMitarbeitergruppeAuswahl});
			this.gridControlAbrechnenAls.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewAbrechnenAls});
			// 
			// gridViewAbrechnenAls
			// 
			this.gridViewAbrechnenAls.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnAbrechnenAlsAuswahl,
            this.gridColumnAbrechnenAls});
			this.gridViewAbrechnenAls.GridControl = this.gridControlAbrechnenAls;
			this.gridViewAbrechnenAls.Name = "gridViewAbrechnenAls";
			this.gridViewAbrechnenAls.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridViewAbrechnenAls.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
			this.gridViewAbrechnenAls.OptionsBehavior.AutoPopulateColumns = false;
			this.gridViewAbrechnenAls.OptionsView.ColumnAutoWidth = false;
			this.gridViewAbrechnenAls.OptionsView.ShowGroupPanel = false;
			this.gridViewAbrechnenAls.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gridColumnAbrechnenAls, DevExpress.Data.ColumnSortOrder.Ascending)});
			// 
			// gridColumnAbrechnenAlsAuswahl
			// 
			resources.ApplyResources(this.gridColumnAbrechnenAlsAuswahl, "gridColumnAbrechnenAlsAuswahl");
			this.gridColumnAbrechnenAlsAuswahl.ColumnEdit = this.repositoryItemCheckEditMitarbeitergruppeAuswahl;
			this.gridColumnAbrechnenAlsAuswahl.FieldName = "Auswahl";
			this.gridColumnAbrechnenAlsAuswahl.Name = "gridColumnAbrechnenAlsAuswahl";
			// 
			// repositoryItemCheckEditMitarbeitergruppeAuswahl
			// 
			resources.ApplyResources(this.repositoryItemCheckEditMitarbeitergruppeAuswahl, "repositoryItemCheckEditMitarbeitergruppeAuswahl");
			this.repositoryItemCheckEditMitarbeitergruppeAuswahl.Name = "repositoryItemCheckEditMitarbeitergruppeAuswahl";
			// 
			// gridColumnAbrechnenAls
			// 
			resources.ApplyResources(this.gridColumnAbrechnenAls, "gridColumnAbrechnenAls");
			this.gridColumnAbrechnenAls.FieldName = "MitarbeitergruppeId";
			this.gridColumnAbrechnenAls.Name = "gridColumnAbrechnenAls";
			this.gridColumnAbrechnenAls.OptionsColumn.AllowEdit = false;
			this.gridColumnAbrechnenAls.OptionsColumn.ReadOnly = true;
			// 
			// autoGridColumnInitializerVorgangsarten
			// 
			this.autoGridColumnInitializerVorgangsarten.ColumnNamesToRemove = new string[0];
			this.autoGridColumnInitializerVorgangsarten.GridControl = this.gridControlVorgangsarten;
			// 
			// autoGridColumnInitializerTätigkeitsarten
			// 
			this.autoGridColumnInitializerTätigkeitsarten.ColumnNamesToRemove = new string[0];
			this.autoGridColumnInitializerTätigkeitsarten.GridControl = this.gridControlTätigkeitsarten;
			// 
			// autoGridColumnInitializerAbrechnenAls
			// 
			this.autoGridColumnInitializerAbrechnenAls.ColumnNamesToRemove = new string[0];
			this.autoGridColumnInitializerAbrechnenAls.GridControl = this.gridControlAbrechnenAls;
			// 
			// autoGridColumnInitializer1
			// 
			this.autoGridColumnInitializer1.GridControl = this.gridControlAuftragsdaten;
			// 
			// GBAuftragsart
			// 
			this.Controls.Add(this.tabControl1);
			this.Name = "GBAuftragsart";
			resources.ApplyResources(this, "$this");
			this.Controls.SetChildIndex(this.groupBoxDruckausgabe, 0);
			this.Controls.SetChildIndex(this.tabControl1, 0);
			((System.ComponentModel.ISupportInitialize)(this.radioÜbersicht.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBoxDruckausgabe)).EndInit();
			this.groupBoxDruckausgabe.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.radioDetail.Properties)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPageAllgemein.ResumeLayout(false);
			this.tabPageAllgemein.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gesperrt.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tabPageSchätzung.ResumeLayout(false);
			this.tabPageSchätzung.PerformLayout();
			this.tabPageZusAuftragsdaten.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlAuftragsdaten)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewAuftragsdaten)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
			this.tabPagePlanung.ResumeLayout(false);
			this.tabPageVorgangsarten.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlVorgangsarten)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
			this.tabPageTätigkeitsarten.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlTätigkeitsarten)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewTätigkeitsarten)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditTätigkeitsartAuswahl)).EndInit();
			this.tabPageAbrechnenAls.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridControlAbrechnenAls)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridViewAbrechnenAls)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditMitarbeitergruppeAuswahl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.behaviorManagerDragDrop)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
        #endregion

        /// <summary>
        /// Runs after SetPlanungsstring in SetSelect, so the planning control already holds the
        /// record's planning string when it receives the selection.
        /// </summary>
        private void LoadPlanung()
        {
            Planung.SetSelect(CurrentElem);
        }

        int GetAuftragsartId()
        {
            // The current element's ID doubles as the filter value for the counter combobox, the
            // tab visibility and all four grid queries.
            return Convert.ToInt32(CurrentElem.ElementId);
        }

        /// <summary>
        /// After the base call, ds.Tables[0] holds the selected record. The Schätzung and Planung
        /// strings are read from it first, because SetSchätzungToGrid at the end deserializes
        /// Schätzungsstring and LoadPlanung uses the planning string. Each grid load sets its
        /// query's ID before reloading its repository.
        /// </summary>
        public override void SetSelect(SelectEventArgs e)
		{
			base.SetSelect(e);
			var existRows = ExistDaten();
			SetSchätzungsstring(existRows);
			SetPlanungsstring(existRows);
		    int auftragsartId = GetAuftragsartId();
		    SetFilterForAuftragsnummernzähler(auftragsartId);
			SetRegisterVisible(auftragsartId);
		    LoadPlanung();
            LoadDataIntoGrid(auftragsartId, gridControlVorgangsarten, vorgangsartenRepository, vorgangsartenQuery, () => vorgangsartenRepository.ToBindingList());
            LoadDataIntoGrid(auftragsartId, gridControlAbrechnenAls, mitarbeitergruppenRepository, mitarbeitergruppenQuery, () => mitarbeitergruppenRepository.ToBindingList());
            LoadDataIntoGrid(auftragsartId, gridControlTätigkeitsarten, tätigkeitsartenRepository, tätigkeitsartenQuery, () => tätigkeitsartenRepository.ToBindingList());
            LoadDataIntoGrid(auftragsartId, gridControlAuftragsdaten, zusätzlicheAuftragsdatenRepository, zusätzlicheAuftragsdatenSelectQuery, () => zusätzlicheAuftragsdatenRepository.DataTable);
            SetSchätzungToGrid();
            this.UpdateAuftragsdatenGroupText();
        }

        /// <summary>
        /// The six tabs besides Allgemein appear or disappear together. Because ShowTabPage
        /// appends, the call order here fixes their order after they have been hidden.
        /// </summary>
        private void SetRegisterVisible(int auftragsartId)
        {
            var visible = ShouldTabPagesBeVisible(auftragsartId);
            this.SetTabPageVisible(visible, this.tabPageSchätzung);
            this.SetTabPageVisible(visible, this.tabPageZusAuftragsdaten);
            this.SetTabPageVisible(visible, this.tabPagePlanung);
            this.SetTabPageVisible(visible, this.tabPageVorgangsarten);
            this.SetTabPageVisible(visible, this.tabPageTätigkeitsarten);
            this.SetTabPageVisible(visible, this.tabPageAbrechnenAls);
        }

        private bool ShouldTabPagesBeVisible(int auftragsartId)
        {
            // IDs from 0 upward count as an existing record; with -1 the method returns false and
            // all six extra tabs are removed.
            return auftragsartId > -1;
        }

        /// <summary>
        /// Safe to call repeatedly, since both helpers first check whether the page is already in
        /// the desired state.
        /// </summary>
        private void SetTabPageVisible(bool visible, TabPage tabPage)
        {
            if (visible)
            {
               this.ShowTabPage(tabPage);
               return;
            }
            this.HideTabPage(tabPage);
        }

        private void HideTabPage(TabPage tabPage)
        {
            // Returns early when the page is already removed, so a second hide does nothing.
            if (this.tabControl1.TabPages.Contains(tabPage) == false)
                return;
            this.tabControl1.TabPages.Remove(tabPage);
        }

        private void ShowTabPage(TabPage tabPage)
        {
            // Returns early when the page is already present, which keeps the tab from being added
            // twice.
            if (this.tabControl1.TabPages.Contains(tabPage))
                return;
            this.tabControl1.TabPages.Add(tabPage);
        }

        private void SetFilterForAuftragsnummernzähler(int auftragsartId)
        {
            // For ID 5 the filter is "ID<>5", so an order type cannot choose itself as its
            // order-number counter.
            this.AuftragsartAuftragsnummernzähler.Filter = string.Format("ID<>{0}", auftragsartId);
        }

        private bool ExistDaten()
        {
            // Guards every Rows[0] access in SetSelect; false when the selection returned no row.
            return ds.Tables[0].Rows.Count > 0;
        }

        private void SetPlanungsstring(bool existRows)
        {
            // With no row the planning control gets null instead of a stored string.
            Planung.Planungstring = existRows ? ds.Tables[0].Rows[0]["Planung"].ToString() : null;
        }

        /// <summary>
        /// Setzt den Schätzungsstring aus der Datenbank
        /// </summary>
        private void SetSchätzungsstring(bool existRows)
        {
            // Goes through the property, so SchätzungsstringChanged fires only when the value
            // actually changes.
            Schätzungsstring = existRows ? ds.Tables[0].Rows[0]["Schätzung"].ToString() : null;
        }

        /// <summary>
        /// Lädt Daten in ein GridControl
        /// </summary>
        /// <param name="auftragsartId">AuftragsArt ID</param>
        /// <param name="gridControl">GridControl</param>
        /// <param name="dataTableRepository">Repository</param>
        /// <param name="query">Query</param>
        /// <param name="getDataSource">Datenquelle</param>
        private void LoadDataIntoGrid(int auftragsartId, DevExpress.XtraGrid.GridControl gridControl, DataTableRepository dataTableRepository, IAuftragsartSelectQuery query, Func<object> getDataSource)
        {
            // Query and repository belong together, so setting the ID first makes the following
            // Load use the new record.
            SetAuftragsartId(query, auftragsartId);
            LoadDataIntoGrid(gridControl, dataTableRepository, getDataSource);
        }

        private void LoadDataIntoGrid(DevExpress.XtraGrid.GridControl gridControl, DataTableRepository dataTableRepository, Func<object> getDataSource)
        {
            try
            {
                // BeginUpdate and EndUpdate bracket the reload in try/finally, so grid painting
                // resumes even if Load throws. The data source is fetched after Load, so the
                // delegate returns the freshly loaded list or table.
                gridControl.BeginUpdate();
                dataTableRepository.Load();
                gridControl.DataSource = getDataSource.Invoke();
            }
            finally
            {
                gridControl.EndUpdate();
            }
        }


        /// <summary>
        /// Setzt die AuftragsArtID auf das angegebene Ziel
        /// </summary>
        /// <param name="query">die Querry die ein IAuftragsartSelectQuery ist</param>
        /// <param name="auftragsartId">Die neue ID</param>
        private void SetAuftragsartId(IAuftragsartSelectQuery query, int auftragsartId)
        {
            // A null query is skipped without error; the repository then reloads with whatever
            // state its query already had.
            if (query == null)
                return;
            query.AuftragsartId = auftragsartId;
        }

        /// <summary>
        /// update group text
        /// </summary>
        private void UpdateAuftragsdatenGroupText()
        {
            DataTable dt = zusätzlicheAuftragsdatenRepository?.DataTable;
            // The group panel shows the hint only while no additional order data rows exist;
            // otherwise the text is cleared.
            this.gridViewAuftragsdaten.GroupPanelText = dt.Rows.Count == 0 ? "Bitte definieren Sie die zusätzlichen Auftragsdaten im Zusätzliche Auftragsdaten Dialog." : string.Empty;
        }

		/// <summary>
		/// Besides the base rollback, the planning control is reset with an empty selection.
		/// </summary>
		protected override void rejectChanges()
		{
			base.rejectChanges();
		    Planung.SetSelect(new SelectEventArgs());
		}

		/// <summary>
		/// Only when the base check returns false and a binding manager exists is the estimate grid
		/// serialized into Schätzungsstring and the Schätzung column, and the result then comes
		/// from the estimate list's own check.
		/// </summary>
		public override bool CheckAll()
		{
			var result = base.CheckAll();
			if (!result && _bm != null)
			{
				SetGridToSchätzung();
				ds.Tables[0].Rows[0]["Schätzung"] = Schätzungsstring;
				result = liste.CheckAll();
			}

			return result;

		}

		public override bool HasChanges()
		{
			// A record counts as changed if the estimate list, any of the four repositories or the
			// base data reports a change.
			return liste.HasChanges() || vorgangsartenRepository.HasChanges() || mitarbeitergruppenRepository.HasChanges() || tätigkeitsartenRepository.HasChanges() || zusätzlicheAuftragsdatenRepository.HasAuftragsdatenChanged() | base.HasChanges();
		}

		/// <summary>
		/// The row columns must be filled before base.SaveChanges writes ds: the number is trimmed
		/// and copied, and the planning table is serialized to XML. The estimate table's changes
		/// are accepted, and the four repositories save. The Schätzung column is not written here;
		/// CheckAll writes it.
		/// </summary>
		public override void SaveChanges()
		{
			nächste_Nummer_Leave(this, EventArgs.Empty);
			ds.Tables[0].Rows[0]["nächste_nummer"] = nächste_Nummer.Text;
            ds.Tables[0].Rows[0]["Planung"] = Planung.PlanungHelper.TableToXml((DataTable)Planung.GetDataSource());
			schätz.Vorbelegungen.AcceptChanges();
            vorgangsartenRepository.Save();
		    tätigkeitsartenRepository.Save();
		    mitarbeitergruppenRepository.Save();
            zusätzlicheAuftragsdatenRepository.SaveAuftragsdaten();
			base.SaveChanges();
		}
        /// <summary>
        /// In detail mode the general fields are written as label/value pairs in one table.
        /// Otherwise all order types are listed. In both cases the base report output follows.
        /// </summary>
        public override bool WriteReport(ReportWriter rp, bool detail)
        {
            if (detail)
            {
                rp.OpenTag("table");
                rp.WriteTableCategory(ml.ml_string(674,"Allgemein"));
                rp.WritePaar(ml.ml_string(626, "Kurzname"), Kurzname);
                rp.WritePaar("Name", NAME);
                rp.WritePaar(ml.ml_string(2197, "nächste Nummer"), nächste_Nummer);
                rp.WritePaar(ml.ml_string(2198, "erste Nummer"), erste_Nummer);
                rp.WritePaar(ml.ml_string(2199, "letzte Nummer"), letzte_Nummer);
                rp.WritePaar(ml.ml_string(1526, "Inkrement je Auftrag"), Inkrement_je_Auftrag);
                rp.WritePaar(ml.ml_string(1527, "Inkrement je Jahr"), Inkrement_je_Jahr);
                rp.WritePaar(ml.ml_string(1506, "Erlöskonto"), KontoErlöskonto);
                rp.WritePaar(ml.ml_string(1151, "Firma"), Firma);
                rp.WritePaar(ml.ml_string(1495, "Sortierung"), Sortierung);
                rp.WritePaar(ml.ml_string(1529, "Auftragsnummernzähler"), AuftragsartAuftragsnummernzähler);
                rp.CloseTag();
            }
            else
            {
                GBBasisListe lst = new GBBasisListe();
                // A throwaway list control runs the query over every order type sorted by Name and
                // then writes itself into the report.
                lst.SetSelect(
                    new SelectEventArgs(
                        "SELECT Kurzname, Name, nächste_Nummer, erste_Nummer, letzte_Nummer, Inkrement_je_Auftrag, Inkrement_je_Jahr, #Konto#Erlöskonto, #Auftragsart#Auftragsnummernzähler, privat FROM GBAuftragsart ORDER BY Name"));
                lst.WriteReport(rp);
            }
            return base.WriteReport(rp, detail);
        }

        /// <summary>
        /// Deserializes the preset, shows its Nebenkosten and runs the migrator on it, whose return
        /// value is not used here. A preset without Vorbelegungen gets the empty table shape.
        /// AcceptChanges makes the loaded rows start as Unchanged before the list binds to them.
        /// </summary>
        private void SetSchätzungToGrid()
        {
            schätz = CreateSchätzungsVorbelegung(Schätzungsstring);
            Nebenkosten.Value = schätz.Nebenkosten;
            new SchätzungsVorbelegungsMigrator(schätz).Migrate();
            if (schätz.Vorbelegungen == null)
                schätz.Vorbelegungen = this.CreateEmptyVorbelegung();
            DataTable tab = schätz.Vorbelegungen.Tables[0];
            tab.AcceptChanges();
            liste.setDataSource(tab);
        }

        /// <summary>
        /// Reads the DataView behind the list's currency manager and takes its table's DataSet, so
        /// the grid's current edits are what gets serialized back into Schätzungsstring.
        /// </summary>
        private void SetGridToSchätzung()
        {
            schätz.Nebenkosten = Nebenkosten.Value;
            DataView view = liste.DataGrid.CurrencyManager.List as DataView;
            schätz.Vorbelegungen = view.Table.DataSet;
            Schätzungsstring = CreateSchätzungString(schätz);
        }

        /// <summary>
        /// Frägt den Benutzer nach dem Jahreswechsel 
        /// und führt den Jahreswechsel ggf. durch
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void gbButtonJahreswechsel_Click(object sender, EventArgs e)
        {
            // The first question cancels on "no". The second chooses between resetting the
            // counters to the year's first number and only advancing them. Requery reloads the
            // display after either path.
            if (ConfirmMessage(ml.ml_string(2200, "Jahreswechsel wirklich durchführen ?")))
            {
                if (ConfirmMessage(ml.ml_string(2201, "Auftragsnummernzähler auf erste Nummer des Jahres setzen ?")))
                    JahreswechselZurücksetzen();
                else
                    JahreswechselErhöhen();

                Requery();
            }
        }

        /// <summary>
        /// For every order type with a per-year increment, erste_Nummer and letzte_Nummer are
        /// advanced with Inkrement, and nächste_Nummer is set to the new erste_Nummer.
        /// </summary>
        private void JahreswechselZurücksetzen()
        {
            object ID = null;
            try
            {
                // Filling, editing and updating run in one transaction, so either all counters
                // change or, after the rollback in the catch, none do.
                GBDB.Instance.BeginTransaction();

                DataTable ds = new DataTable();
                string s = "SELECT ID,nächste_Nummer, erste_Nummer, letzte_Nummer, Inkrement_je_jahr FROM gbauftragsart" +
                           " WHERE Inkrement_je_jahr IS NOT NULL";
                // The factory supplies the adapter together with a command builder; da.Update then
                // writes the modified rows back within the open transaction.
                using (
                    OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(s, d => new CommandBuilder(d, true), null, null)
                    )
                {
                    da.Fill(ds);
                    foreach (DataRow dr in ds.Rows)
                    {
                        // Remembers the row being processed, so an error can point the current
                        // element at that order type.
                        ID = dr["ID"];
                        string Vorlage = dr["Inkrement_je_jahr"].ToString();
                        dr["erste_Nummer"] = Inkrement(dr["erste_Nummer"].ToString(), Vorlage);
                        dr["letzte_Nummer"] = Inkrement(dr["letzte_Nummer"].ToString(), Vorlage);
                        dr["nächste_Nummer"] = dr["erste_Nummer"];
                    }
                    da.Update(ds);
                }
                GBDB.Instance.CommitTransaction();
                InfoMessage(ml.ml_string(2202,
                    "Achtung: überprüfen Sie bitte die Einstellung für die nächste Rechnungsnummer"));
            }
            catch (Exception ex)
            {
                GBDB.Instance.RollbackTransaction();
                // An ApplicationException is shown to the user and the current element is moved to
                // the last processed ID before returning; any other exception is rethrown after
                // the rollback.
                if (ex is ApplicationException)
                {
                    this.ErrorMessage(ex.Message);
                    this._currentelem = new SelectEventArgs("Auftragsart", ID.ToString());
                    return;
                }
                throw;
            }
        }

        /// <summary>
        /// Same transaction and row loop as JahreswechselZurücksetzen, but nächste_Nummer is
        /// advanced with the same format instead of being reset to the first number.
        /// </summary>
        private void JahreswechselErhöhen()
        {
            object id = null;
            try
            {
                GBDB.Instance.BeginTransaction();
                DataTable ds = new DataTable();
                string s = "SELECT ID,nächste_Nummer, erste_Nummer, letzte_Nummer, Inkrement_je_jahr FROM gbauftragsart" +
                           " WHERE Inkrement_je_jahr IS NOT NULL";
                using (
                    OleDbDataAdapter da = GBDB.Instance.CreateDataAdapter(s, d => new CommandBuilder(d, true), null, null)
                    )
                {
                    da.Fill(ds);
                    foreach (DataRow dr in ds.Rows)
                    {
                        id = dr["ID"];
                        string inkrementFormat = dr["Inkrement_je_jahr"].ToString();
                        dr["erste_Nummer"] = Inkrement(dr["erste_Nummer"].ToString(), inkrementFormat);
                        dr["letzte_Nummer"] = Inkrement(dr["letzte_Nummer"].ToString(), inkrementFormat);
                        dr["nächste_Nummer"] = Inkrement(dr["nächste_Nummer"].ToString(), inkrementFormat);
                    }
                    da.Update(ds);
                }
                GBDB.Instance.CommitTransaction();
                InfoMessage(ml.ml_string(2202,
                    "Achtung: überprüfen Sie bitte die Einstellung für die nächste Rechnungsnummer"));
            }
            catch (Exception ex)
            {
                GBDB.Instance.RollbackTransaction();
                if (ex is ApplicationException)
                {
                    this.ErrorMessage(ex.Message);
                    this._currentelem = new SelectEventArgs("Auftragsart", id.ToString());
                    return;
                }
                throw;
            }
        }

		/// <summary>
		/// Null until a record has been selected through SetSelect.
		/// </summary>
		public Schätzungsvorbelegung SchätzVorbelegung
		{
			get { return schätz; }
		}
		/// <summary>
		/// Copies the current Nebenkosten and the list's DataSet into the preset without
		/// serializing it, so Schätzungsstring keeps its old value.
		/// </summary>
		public void RefreshSchätzungsVorbelegung()
		{
			schätz.Nebenkosten = Nebenkosten.Value;
			schätz.Vorbelegungen = liste.DataSet;
		}

        private void setControlFont()
        {
            // Gives a 10-point monospaced font to direct children of tabPageAllgemein whose Name
            // contains "Nummer" or "Inkrement" (case-sensitive), which matches the three number
            // boxes and the two increment boxes but none of the labels.
            Font f = new Font(FontFamily.GenericMonospace, 10.0f);
            foreach (Control ctl in tabPageAllgemein.Controls)
            {
                if (ctl.Name.IndexOf("Nummer") >= 0 || ctl.Name.IndexOf("Inkrement") >= 0)
                    ctl.Font = f;
            }
        }

        /// <summary>
        /// Shape of an empty estimate table: a non-null integer "#Mitarbeitergruppe" and two double
        /// hour columns, which the list shows under the mapped headers.
        /// </summary>
        private DataSet CreateEmptyVorbelegung()
        {
            DataSet ds = new DataSet();
            DataTable tab = ds.Tables.Add("Vorbelegung");
            tab.Columns.Add("#Mitarbeitergruppe", typeof (int)).AllowDBNull = false;
            tab.Columns.Add("StundenInnen", typeof (double));
            tab.Columns.Add("StundenAussen", typeof (double));

            return ds;
        }

        /// <summary>
        /// Static so other code can serialize a preset the same way this control stores it in the
        /// Schätzung column.
        /// </summary>
        public static string CreateSchätzungString(Schätzungsvorbelegung schätzung)
        {
            return Core.Xml.Serializer.ToXml(schätzung);
        }

        private Schätzungsvorbelegung CreateSchätzungsVorbelegung(string xmlString)
        {
            // Null or empty input yields a fresh preset with Nebenkosten 0 and Vorbelegungen null;
            // SetSchätzungToGrid then adds the empty table.
            if (string.IsNullOrEmpty(xmlString))
            {
                return new Schätzungsvorbelegung();
            }
            return (Schätzungsvorbelegung) Core.Xml.Serializer.XmlTo(xmlString, typeof (Schätzungsvorbelegung));
        }

        /// <summary>
        /// Builds a full control instance just to run SetSelect, then reads Schätzung from row 0.
        /// The ID must select an existing record, and here the migrator's return value is what gets
        /// returned.
        /// </summary>
        public static Schätzungsvorbelegung GetVorbelegungByID(object auftragsArtID)
        {
            GBAuftragsart auftragsArt = new GBAuftragsart();
            auftragsArt.SetSelect(new SelectEventArgs("Auftragsart",auftragsArtID.ToString()));
            string schätzungString = auftragsArt.ds.Tables[0].Rows[0]["Schätzung"].ToString();
            return new SchätzungsVorbelegungsMigrator(auftragsArt.CreateSchätzungsVorbelegung(schätzungString)).Migrate();
        }

        /// <summary>
        /// Inkrementiert den Inhalt eines Strings anhand des Formates
        /// z.B. aus der Eingabe 'A100/08' bzw. aus der Vorlage '#/##' wird 'A101/08'
        /// </summary>
        /// <param name="vorlage">Eingabe z.B. A100/08</param>
        /// <param name="inkrementFormat">Format z.B. #/##</param>
        public static string Inkrement(string vorlage, string inkrementFormat)
        {
            // Each call builds a new BL.Auftragsart on fresh OleDb repositories over GBDB.Instance
            // and delegates the formatting to it.
            BL.Auftragsart auftragsart = CreateAuftragsart();
            return auftragsart.Inkrement(vorlage, inkrementFormat);
        }

        public static BL.Auftragsart CreateAuftragsart()
        {
            return new BL.Auftragsart(new OleDbAuftragsartRepository(GBDB.Instance), new OleDbAuftragRepository(GBDB.Instance));
        }

		/// <summary>
		/// Plain data holder serialized to and from the XML in the Schätzung column.
		/// </summary>
		public class Schätzungsvorbelegung
		{
			public decimal Nebenkosten { get; set; }
			public DataSet Vorbelegungen { get; set; }
		}

        private void nächste_Nummer_Leave(object sender, EventArgs e)
        {
            // The pattern test is false when Text is null, so nothing changes then; "A100/08  "
            // becomes "A100/08". SaveChanges calls this as well, so the stored number never keeps
            // trailing spaces.
            if (nächste_Nummer.Text is string s)
                nächste_Nummer.Text = s.TrimEnd(' ');
        }

        #region ISettingItemSupport members

        /// <summary>
        /// Raised through OnSchätzungsstringChanged whenever the Schätzungsstring setter stores a
        /// different value.
        /// </summary>
        public event EventHandler SchätzungsstringChanged;
        public Autofac.IContainer IoC { get; private set; }

        public string Schätzungsstring
        {
            get { return schätzungsstring; }
            set
            {
                // Fires only on a real change: a non-null value unequal to the current one, or
                // null replacing a non-null value. Setting "x" over "x", or null over null, raises
                // nothing.
                if ((value != null && !value.Equals(Schätzungsstring)) || (value == null && schätzungsstring != null))
                {
                    schätzungsstring = value;
                    OnSchätzungsstringChanged();
                }
            }
        }

        #endregion

        public void OnSchätzungsstringChanged()
        {
            if (SchätzungsstringChanged != null)
                SchätzungsstringChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The Settings Interface
        /// </summary>
        public ISettingsItem GetSettingsItem(string name)
        {
            ISettingsItem settingsItem;
            // Unknown names return null rather than throwing.
            if (settingsDict.TryGetValue(name, out settingsItem))
                return settingsItem;
            return null;
        }

        /// <summary>
        /// The Generate Interface
        /// </summary>
        public IDictionary<string, ISettingsItem> Generate()
        {
            // Returns the live dictionary, so callers see and can change the same items the
            // control uses.
            return this.settingsDict;
        }

        /// <summary>
        /// Checked list box that encodes its checked items as text and its item order as a separate
        /// comma-separated string.
        /// </summary>
        public class AuftragsdatenListBox : DevExpress.XtraEditors.CheckedListBoxControl
        {
            private string defaultSortierung;

            public override string Text
            {
                get
                {
                    StringBuilder sb = new StringBuilder();
                    // All items checked, including an empty list, gives null. None checked gives a
                    // single space. Otherwise each checked item is followed by a comma, e.g.
                    // "A,B,".
                    if (ItemCount == CheckedItems.Count)
                        return null;
                    foreach (var item in CheckedItems)
                    {
                        sb.Append(item);
                        sb.Append(',');
                    }
                    if (sb.Length == 0)
                        sb.Append(" ");
                    return sb.ToString();
                }
                set
                {
                    // Null is treated as empty, and empty checks every item. Otherwise only items
                    // whose text appears in the comma-split list stay checked.
                    if (value == null)
                        value = string.Empty;

                    ArrayList selItems = new ArrayList(value.Split(",".ToCharArray(),
                        StringSplitOptions.RemoveEmptyEntries));
                    for (int i = 0; i < Items.Count; i++)
                    {
                        // The getter's single space is non-empty and splits to " ", which matches
                        // no item here, so all items are unchecked and the round trip holds.
                        CheckState checkState = value.Length > 0 && !selItems.Contains(Items[i].ToString())
                            ? CheckState.Unchecked
                            : CheckState.Checked;
                        this.SetItemCheckState(i, checkState);
                    }
                }
            }


            /// <summary>
            /// The getter returns null while the order still equals the default, so only a changed
            /// order is stored.
            /// </summary>
            public string Sortierung
            {
                get { return GetSaveSortierung(); }
                set
                {
                    // The default is captured once, from the item order before the first
                    // reordering, and kept for later comparisons.
                    SetDefaultSortierung();
                    string sortierung = string.IsNullOrEmpty(value) ? defaultSortierung : value;
                    string[] fields = sortierung.Split(new[] { ',' });
                    // Items missing from the list get index -1 and move to the front, and OrderBy
                    // keeps ties stable. With "B,A" and items A, B, C the result is C, B, A.
                    var reorderList = Items.OrderBy(x => Array.IndexOf(fields, x.Value.ToString())).ToList();

                    // The items are cleared and added back in the new order.
                    Items.Clear();                    
                    foreach (var chkItem in reorderList)
                    {
                        Items.Add(chkItem);
                    }
                }
            }

            private void SetDefaultSortierung()
            {
                if (!string.IsNullOrEmpty(defaultSortierung))
                    return;
                defaultSortierung = GetSortierung();
            }

            private string GetSortierung()
            {
                var fieldNamen = Items.Select(t => t.Value.ToString());
                return string.Join(",", fieldNamen);
            }

            private string GetSaveSortierung()
            {
                var sortierung = GetSortierung();
                // Comparing with the captured default lets an unchanged order be saved as null.
                if(!defaultSortierung.Equals(sortierung))
                    return sortierung;
                return null;
            }

            protected override void OnSetItemCheckState(ItemCheckingEventArgs e)
            {
                base.OnSetItemCheckState(e);
                // Raises TextChanged after each check-state change, so anything listening to Text
                // sees the new comma list at once.
                OnTextChanged(EventArgs.Empty);
            }
        }
    }
};
