/*
 * Shows incoming-invoice due items for the selected company in a read-only grid, with loading,
 * saving, checking and printing all delegated to a FälligkeitsController. A company change or the
 * control becoming ready calls Requery, which goes through SetSelect to controller.Load. The
 * controller's Loading handlers freeze the grid and copy the company id into the shared query. A
 * DataSource property change rebinds the grid, and the Loaded handlers set up the columns and,
 * after the first load only, restore the saved grid layout. The export button runs a booking
 * export in its own Autofac container, and when the export writes its file a hidden second
 * instance of this control is built, joined to the exported bookings, and printed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Autofac;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.AutoFacModules;
using VELVORA.GEObüro.Contracts.Buchungen;
using VELVORA.GEObüro.Controller;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Eingangsrechnung.Initializer;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.IO.Buchungen;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.XtraGrid;
using ml = VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Beschreibung für GBFälligkeitsliste.
    /// </summary>
    public class GBFälligkeitsliste : GBControl, IExecutor, ISettingItemGenerator, IDetailSettingsView
	{
        /// <summary>
        /// Returning null means no controls are excluded from the setting items.
        /// </summary>
        ArrayList ISettingItemGenerator.ExceptControls => null;

        /// <summary>
        /// The only controller of this control. Filter state, loading, saving, checks and reports
        /// all go through it, and its DataSource is what the grid shows.
        /// </summary>
        private readonly FälligkeitsController controller;
        /// <summary>
        /// This instance is handed to the repository in the constructor. SetFirmaIdToQuery sets its
        /// Firma and PrintBuchungsübersicht sets its Join before a load runs.
        /// </summary>
        private readonly FälligkeitsListeQuery fälligkeitsListeQuery = new FälligkeitsListeQuery();
        /// <summary>
        /// Suffix that getTitel appends to the base title. It stays empty for a normal list and is
        /// filled only on the hidden copy built for printing.
        /// </summary>
        private string titelZusatz = "";

        /// <summary>
        /// GetSettingsItem reads from this dictionary, and Generate returns this same instance
        /// rather than a copy.
        /// </summary>
        private IDictionary<string, ISettingsItem> settingsDict = new Dictionary<string, ISettingsItem>();

        private System.ComponentModel.Container components;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.SimpleButton btnExport;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDokument;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAdresse;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAuftrag;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFälligAm;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnGeprüftAm;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnPrüfer;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSkonto;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBezahltAm;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnKostenstelle;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnLastschrift;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnAngewiesenAm;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnSkontoBetrag;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnRechnungsnr;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnEingangsRechnung;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBuchungsText;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnDatum;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBetrag;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnNetto;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnGezahlt;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnRest;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnBuchen;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer autoGridColumnInitializer1;
        private DevExpress.XtraEditors.CheckButton checkButtonFilter;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnFrist;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumnVorgang;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEditProzent;
        private VELVORA.GEObüro.Forms.Settings.SettingsControlManager settingsControlManager;

        #region constructor / destructor / Win-Designer-Unterstützung

        /// <summary>
        /// Der Konstruktor.
        /// </summary>
        public GBFälligkeitsliste() : base(false)
        {
            //
            // Erforderlich für die Windows Form-Designerunterstützung
            //
            InitializeComponent();

            // The report is written as UTF-8 so German umlauts in the data print correctly.
            var reportGenerator = new ReportGenerator(this, new ReportInfo(this)) { Utf8 = true };
            // The user communicator is wrapped in a Lazy, so it is only created when it is first
            // asked for. DoPrint later reaches the report generator through
            // controller.ReportGenerator.
            controller = new FälligkeitsController(new FälligkeitsListeRepository(GBDB.Instance, fälligkeitsListeQuery),
                this, new Lazy<IUserCommunicator>(() => CoreFactory.CreateUserCommunicator(this)), reportGenerator);
            // The base class gets the same controller. InitBinding casts Controller to
            // INotifyPropertyChanged, so this assignment must come before InitBinding.
            Controller = controller;

            // The initializer instances are not stored. They are constructed against gridView1,
            // and the popup initializer also receives the controller.
            new GridViewCellShouldBeReadOnlyIfNotEmptyInitializer(gridView1);
            new FälligkeitslistenPopupInitializer(gridView1, controller);

            // Applied to the percent editor used by the Skonto column.
            new TextEditProzentFormatInitializer(repositoryItemTextEditProzent);

            // Needs the report generator created above so it can hook that generator's writer
            // events.
            InitEvents(reportGenerator);
            // Runs after the controller exists because it binds the filter button to a controller
            // property.
            InitBinding();
            layoutControl1.AllowCustomization = false;
            // Set after InitializeComponent, which is where the initializer's GridControl is
            // assigned.
            autoGridColumnInitializer1.ActiveLoaderFilter = true;

            // Handlers run in the order they were added. The grid stops repainting first, and then
            // the current company is written into the query before it runs.
            controller.Loading += delegate { gridControl1.BeginUpdate(); };
            controller.Loading += delegate { SetFirmaIdToQuery(); };
            // Column setup happens before EndUpdate so the grid repaints only once. Sorting is
            // cleared so the order of the loaded data is shown.
            controller.Loaded += delegate { autoGridColumnInitializer1.LoadData(); gridControl1.EndUpdate(); gridView1.ClearSorting(); };
            // Added after the column-setup handler, so the saved layout is restored only after
            // LoadData and EndUpdate have run.
            controller.Loaded += Controller_Loaded_RestoreSettings;

            // Controller_Loaded_RestoreSettings uses settingsControlManager, which exists only
            // after this call. A Loaded event raised before this point would find it null.
            InitSettings();
        }

        /// <summary>
        /// The manager is created with this control and a null second argument, and then asked
        /// through QueryItems which controls to store.
        /// </summary>
        private void InitSettings() {
            // This key identifies the stored settings. Changing it loses the layouts users have
            // already saved.
            settingsControlManager = new VELVORA.GEObüro.Forms.Settings.SettingsControlManager(this, null, "2F50EFC5-84C1-4006-AA95-7237D55471D8");
            // The handler answers the query with the grid only, so the grid layout is the only
            // stored setting.
            settingsControlManager.QueryItems += SettingsControlManager_QueryItems;
        }

        private void Controller_Loaded_RestoreSettings(object sender, EventArgs e) {
            // Settings are restored once, after the first load, so the saved grid layout is
            // applied to columns that already hold data. The handler removes itself so later
            // reloads keep the user's current layout.
            this.controller.Loaded -= this.Controller_Loaded_RestoreSettings;
            // Restore applies the stored values for the items added in
            // SettingsControlManager_QueryItems.
            this.settingsControlManager.SettingsController.Restore();
        }

        /// <summary>
        /// Called by the settings manager whenever it asks for items to store or restore.
        /// </summary>
        private void SettingsControlManager_QueryItems(ISettingItemProvider settingsProvider) {
            // Key and name under which the grid layout is stored. Changing them orphans existing
            // saved layouts.
            settingsProvider.Add(this.gridControl1, "5F0DE68F-54F7-475A-A9F5-4508EB099E6C", "FälligkeitsListe");
        }

        /// <summary>
        /// Wires company changes, readiness, report writing and the export button. The company and
        /// Saved subscriptions are removed again in Dispose.
        /// </summary>
        private void InitEvents(ReportGenerator reportGenerator)
        {
            Firma.FirmaIdSelected += Firma_FirmaIdSelected;
            // The first load happens in this handler and not in the constructor.
            ReadyForLoadingChanged += GBFälligkeitsliste_ReadyForLoadingChanged;
            // Each report writer the generator sets up gets the column value hook in
            // rp_BeforeWrite.
            reportGenerator.InitializeReportWriter += ReportGenerator_InitializeReportWriter;
            // Report body: the filter line first, then the grid contents.
            reportGenerator.WriteContent += (_, rw) =>
            {
                // The printout states whether the open-only filter was active, because the rows
                // alone do not show it.
                rw.Value.WritePaar("Nur offene Eingangsrechnungen: ",
                    this.checkButtonFilter);
                rw.Value.Write(gridControl1, false);
            };
            btnExport.Click += btnExport_Click;
        }

        /// <summary>
        /// Copies the grid view's selection to the clipboard and reports the command as handled.
        /// </summary>
        public override bool OnKopieren()
        {
            this.gridView1.CopyToClipboard();
            return true;
        }

		#region Vom Komponenten-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(GBFälligkeitsliste));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.checkButtonFilter = new DevExpress.XtraEditors.CheckButton();
            this.btnExport = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumnDokument = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAdresse = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAuftrag = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnVorgang = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFälligAm = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnFrist = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnGeprüftAm = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnPrüfer = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSkonto = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEditProzent = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gridColumnBezahltAm = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnKostenstelle = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnLastschrift = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnAngewiesenAm = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnSkontoBetrag = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnRechnungsnr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnEingangsRechnung = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBuchungsText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnDatum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBetrag = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnNetto = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnGezahlt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnRest = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumnBuchen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.autoGridColumnInitializer1 = new VELVORA.GEObüro.XtraGrid.AutoGridColumnInitializer();
            ((System.ComponentModel.ISupportInitialize)this.layoutControl1).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.gridControl1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.gridView1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.repositoryItemTextEditProzent).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem1).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.checkButtonFilter);
            this.layoutControl1.Controls.Add(this.btnExport);
            this.layoutControl1.Controls.Add(this.gridControl1);
            resources.ApplyResources(this.layoutControl1, "layoutControl1");
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(437, 193, 250, 350);
            this.layoutControl1.Root = this.layoutControlGroup1;
            // 
            // checkButtonFilter
            // 
            this.checkButtonFilter.Checked = true;
            resources.ApplyResources(this.checkButtonFilter, "checkButtonFilter");
            this.checkButtonFilter.Name = "checkButtonFilter";
            this.checkButtonFilter.StyleController = this.layoutControl1;
            // 
            // btnExport
            // 
            resources.ApplyResources(this.btnExport, "simpleButton1");
            this.btnExport.Name = "simpleButton1";
            this.btnExport.StyleController = this.layoutControl1;
            // 
            // gridControl1
            // 
            resources.ApplyResources(this.gridControl1, "gridControl1");
            this.gridControl1.MainView = this.gridView1;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEditProzent});
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumnDokument,
            this.gridColumnAdresse,
            this.gridColumnAuftrag,
            this.gridColumnVorgang,
            this.gridColumnFälligAm,
            this.gridColumnFrist,
            this.gridColumnGeprüftAm,
            this.gridColumnPrüfer,
            this.gridColumnSkonto,
            this.gridColumnBezahltAm,
            this.gridColumnKostenstelle,
            this.gridColumnLastschrift,
            this.gridColumnAngewiesenAm,
            this.gridColumnSkontoBetrag,
            this.gridColumnRechnungsnr,
            this.gridColumnEingangsRechnung,
            this.gridColumnBuchungsText,
            this.gridColumnDatum,
            this.gridColumnBetrag,
            this.gridColumnNetto,
            this.gridColumnGezahlt,
            this.gridColumnRest,
            this.gridColumnBuchen});
            this.gridView1.GridControl = this.gridControl1;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsView.ColumnAutoWidth = false;
            this.gridView1.OptionsView.ShowFooter = true;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            // 
            // gridColumnDokument
            // 
            resources.ApplyResources(this.gridColumnDokument, "gridColumnDokument");
            this.gridColumnDokument.FieldName = "#Dokument";
            this.gridColumnDokument.Name = "gridColumnDokument";
            this.gridColumnDokument.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnAdresse
            // 
            resources.ApplyResources(this.gridColumnAdresse, "gridColumnAdresse");
            this.gridColumnAdresse.FieldName = "#Adresse";
            this.gridColumnAdresse.Name = "gridColumnAdresse";
            this.gridColumnAdresse.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnAuftrag
            // 
            resources.ApplyResources(this.gridColumnAuftrag, "gridColumnAuftrag");
            this.gridColumnAuftrag.FieldName = "#Auftrag";
            this.gridColumnAuftrag.Name = "gridColumnAuftrag";
            this.gridColumnAuftrag.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnVorgang
            // 
            resources.ApplyResources(this.gridColumnVorgang, "gridColumnVorgang");
            this.gridColumnVorgang.FieldName = "#Vorgang";
            this.gridColumnVorgang.Name = "gridColumnVorgang";
            this.gridColumnVorgang.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnFälligAm
            // 
            resources.ApplyResources(this.gridColumnFälligAm, "gridColumnFälligAm");
            this.gridColumnFälligAm.FieldName = "fällig_am";
            this.gridColumnFälligAm.Name = "gridColumnFälligAm";
            this.gridColumnFälligAm.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnFrist
            // 
            resources.ApplyResources(this.gridColumnFrist, "gridColumnFrist");
            this.gridColumnFrist.FieldName = "Frist";
            this.gridColumnFrist.Name = "gridColumnFrist";
            this.gridColumnFrist.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnGeprüftAm
            // 
            resources.ApplyResources(this.gridColumnGeprüftAm, "gridColumnGeprüftAm");
            this.gridColumnGeprüftAm.FieldName = "geprüft_am";
            this.gridColumnGeprüftAm.Name = "gridColumnGeprüftAm";
            this.gridColumnGeprüftAm.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnPrüfer
            // 
            resources.ApplyResources(this.gridColumnPrüfer, "gridColumnPrüfer");
            this.gridColumnPrüfer.FieldName = "#Benutzer#Prüfer";
            this.gridColumnPrüfer.Name = "gridColumnPrüfer";
            this.gridColumnPrüfer.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnSkonto
            // 
            resources.ApplyResources(this.gridColumnSkonto, "gridColumnSkonto");
            this.gridColumnSkonto.ColumnEdit = this.repositoryItemTextEditProzent;
            this.gridColumnSkonto.FieldName = "Skonto";
            this.gridColumnSkonto.Name = "gridColumnSkonto";
            this.gridColumnSkonto.OptionsColumn.ReadOnly = true;
            // 
            // repositoryItemTextEditProzent
            // 
            resources.ApplyResources(this.repositoryItemTextEditProzent, "repositoryItemTextEditProzent");
            this.repositoryItemTextEditProzent.DisplayFormat.FormatString = "P";
            this.repositoryItemTextEditProzent.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemTextEditProzent.EditFormat.FormatString = "P";
            this.repositoryItemTextEditProzent.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.repositoryItemTextEditProzent.Mask.EditMask = resources.GetString("repositoryItemTextEditProzent.Mask.EditMask");
            this.repositoryItemTextEditProzent.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("repositoryItemTextEditProzent.Mask.MaskType")));
            this.repositoryItemTextEditProzent.Mask.UseMaskAsDisplayFormat = ((bool)(resources.GetObject("repositoryItemTextEditProzent.Mask.UseMaskAsDisplayFormat")));
            this.repositoryItemTextEditProzent.Name = "repositoryItemTextEditProzent";
            // 
            // gridColumnBezahltAm
            // 
            resources.ApplyResources(this.gridColumnBezahltAm, "gridColumnBezahltAm");
            this.gridColumnBezahltAm.FieldName = "bezahlt_am";
            this.gridColumnBezahltAm.Name = "gridColumnBezahltAm";
            this.gridColumnBezahltAm.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnKostenstelle
            // 
            resources.ApplyResources(this.gridColumnKostenstelle, "gridColumnKostenstelle");
            this.gridColumnKostenstelle.FieldName = "#Kostenstelle";
            this.gridColumnKostenstelle.Name = "gridColumnKostenstelle";
            this.gridColumnKostenstelle.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnLastschrift
            // 
            resources.ApplyResources(this.gridColumnLastschrift, "gridColumnLastschrift");
            this.gridColumnLastschrift.FieldName = "Lastschrift";
            this.gridColumnLastschrift.Name = "gridColumnLastschrift";
            this.gridColumnLastschrift.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnAngewiesenAm
            // 
            resources.ApplyResources(this.gridColumnAngewiesenAm, "gridColumnAngewiesenAm");
            this.gridColumnAngewiesenAm.FieldName = "angewiesen_am";
            this.gridColumnAngewiesenAm.Name = "gridColumnAngewiesenAm";
            this.gridColumnAngewiesenAm.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnSkontoBetrag
            // 
            resources.ApplyResources(this.gridColumnSkontoBetrag, "gridColumnSkontoBetrag");
            this.gridColumnSkontoBetrag.FieldName = "Skontobetrag";
            this.gridColumnSkontoBetrag.Name = "gridColumnSkontoBetrag";
            this.gridColumnSkontoBetrag.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnRechnungsnr
            // 
            resources.ApplyResources(this.gridColumnRechnungsnr, "gridColumnRechnungsnr");
            this.gridColumnRechnungsnr.FieldName = "Rechnungsnr";
            this.gridColumnRechnungsnr.Name = "gridColumnRechnungsnr";
            this.gridColumnRechnungsnr.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnEingangsRechnung
            // 
            resources.ApplyResources(this.gridColumnEingangsRechnung, "gridColumnEingangsRechnung");
            this.gridColumnEingangsRechnung.FieldName = "#Eingangsrechnung";
            this.gridColumnEingangsRechnung.Name = "gridColumnEingangsRechnung";
            this.gridColumnEingangsRechnung.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnBuchungsText
            // 
            resources.ApplyResources(this.gridColumnBuchungsText, "gridColumnBuchungsText");
            this.gridColumnBuchungsText.FieldName = "Buchungstext";
            this.gridColumnBuchungsText.Name = "gridColumnBuchungsText";
            this.gridColumnBuchungsText.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnDatum
            // 
            resources.ApplyResources(this.gridColumnDatum, "gridColumnDatum");
            this.gridColumnDatum.FieldName = "Datum";
            this.gridColumnDatum.Name = "gridColumnDatum";
            this.gridColumnDatum.OptionsColumn.ReadOnly = true;
            // 
            // gridColumnBetrag
            // 
            resources.ApplyResources(this.gridColumnBetrag, "gridColumnBetrag");
            this.gridColumnBetrag.FieldName = "Betrag";
            this.gridColumnBetrag.Name = "gridColumnBetrag";
            this.gridColumnBetrag.OptionsColumn.ReadOnly = true;
            this.gridColumnBetrag.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridColumnBetrag.Summary"))), resources.GetString("gridColumnBetrag.Summary1"), resources.GetString("gridColumnBetrag.Summary2"))});
            // 
            // gridColumnNetto
            // 
            resources.ApplyResources(this.gridColumnNetto, "gridColumnNetto");
            this.gridColumnNetto.FieldName = "Netto";
            this.gridColumnNetto.Name = "gridColumnNetto";
            this.gridColumnNetto.OptionsColumn.ReadOnly = true;
            this.gridColumnNetto.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridColumnNetto.Summary"))), resources.GetString("gridColumnNetto.Summary1"), resources.GetString("gridColumnNetto.Summary2"))});
            // 
            // gridColumnGezahlt
            // 
            resources.ApplyResources(this.gridColumnGezahlt, "gridColumnGezahlt");
            this.gridColumnGezahlt.FieldName = "Gezahlt";
            this.gridColumnGezahlt.Name = "gridColumnGezahlt";
            this.gridColumnGezahlt.OptionsColumn.ReadOnly = true;
            this.gridColumnGezahlt.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridColumnGezahlt.Summary"))), resources.GetString("gridColumnGezahlt.Summary1"), resources.GetString("gridColumnGezahlt.Summary2"))});
            // 
            // gridColumnRest
            // 
            resources.ApplyResources(this.gridColumnRest, "gridColumnRest");
            this.gridColumnRest.FieldName = "Rest";
            this.gridColumnRest.Name = "gridColumnRest";
            this.gridColumnRest.OptionsColumn.ReadOnly = true;
            this.gridColumnRest.Summary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridColumnSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridColumnRest.Summary"))), resources.GetString("gridColumnRest.Summary1"), resources.GetString("gridColumnRest.Summary2"))});
            // 
            // gridColumnBuchen
            // 
            resources.ApplyResources(this.gridColumnBuchen, "gridColumnBuchen");
            this.gridColumnBuchen.FieldName = "Buchen";
            this.gridColumnBuchen.Name = "gridColumnBuchen";
            this.gridColumnBuchen.OptionsColumn.ReadOnly = true;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.layoutControlItem5,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1303, 400);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gridControl1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(1283, 354);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.btnExport;
            this.layoutControlItem2.Location = new System.Drawing.Point(1156, 354);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(127, 26);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(127, 26);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(127, 26);
            this.layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.checkButtonFilter;
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 354);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(244, 26);
            resources.ApplyResources(this.layoutControlItem5, "layoutControlItem5");
            this.layoutControlItem5.TextSize = new System.Drawing.Size(28, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(244, 354);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(912, 26);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // autoGridColumnInitializer1
            // 
            this.autoGridColumnInitializer1.GridControl = this.gridControl1;
            // 
            // GBFälligkeitsliste
            // 
            this.Controls.Add(this.layoutControl1);
            this.Name = "GBFälligkeitsliste";
            resources.ApplyResources(this, "$this");
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEditProzent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
        #endregion

        /// <summary>
        /// Every field name is accepted.
        /// </summary>
        public bool CanExecute(string fieldName)
        {
			return true;
        }

        /// <summary>
        /// Opens the detail form for tableName, passing the id as a string, or null when id is
        /// null.
        /// </summary>
        public void Execute(string tableName, object id)
        {
			FormDetail fd = GEObüroMain.gbform.ShowMdiForm(tableName,(id!=null?id.ToString():null));
			// The id "-1" opens the detail form on an empty record and then starts a new entry in
			// it. A null id passes null to ShowMdiForm.
			if ((id!=null?id.ToString():null)=="-1")
			{
				// Starts a new record through the detail form's object controller.
				fd.ObjektController.OnNeu();				
			}				
        }

        # region Methoden des Container-Vertrages

        /// <summary>
        /// The firmaId argument is not used. The reload picks up Firma.Id through the Loading
        /// handler and GetFirmaID.
        /// </summary>
        private void Firma_FirmaIdSelected(int? firmaId)
        {
            Requery();
        }

        /// <summary>
        /// Runs from the Loading handler, so each load queries the company that is selected at that
        /// moment.
        /// </summary>
        private void SetFirmaIdToQuery()
        {
            fälligkeitsListeQuery.Firma = GetFirmaID();
        }

        /// <summary>
        /// Attaches row tracking and Saved reloads, then updates and loads the list once the
        /// control is allowed to load.
        /// </summary>
        private void GBFälligkeitsliste_ReadyForLoadingChanged(object sender, EventArgs e)
        {
            // The row-change handler is only attached once loading is allowed. Focusing a row
            // tells the controller which incoming invoice is current.
            gridView1.FocusedRowChanged += (_, __) => controller.CurrentEingangsrechnung = GetCurrentEingangsrechnungsId();
            // Runs before Requery, so whatever it changes is in place before the list is reloaded.
            controller.UpdateAngewiesenAm();
            Requery();
            // From now on a save elsewhere can reload this list, as filtered in GBControl_Saved.
            Saved += GBControl_Saved;
        }

        /// <summary>
        /// Two-way link between the filter button and the controller, plus grid rebinding on
        /// controller property changes.
        /// </summary>
        private void InitBinding()
        {
            // OnPropertyChanged pushes the toggle into the controller immediately, without waiting
            // for focus to leave the button.
            checkButtonFilter.DataBindings.Add("Checked", controller, nameof(controller.FilterNurOffeneEingangsrechnungen), true,
                DataSourceUpdateMode.OnPropertyChanged);
            ((INotifyPropertyChanged)Controller).PropertyChanged += Notify_PropertyChanged;
        }

        private void Notify_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only DataSource changes rebind the grid. Other controller properties are ignored
            // here.
            if (e.PropertyName == nameof(controller.DataSource))
                this.gridControl1.DataSource = controller.DataSource;
        }

        /// <see cref="Component.Dispose(bool)"/>
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only on an explicit dispose. Finalizer calls skip straight to
            // the base.
            if (disposing)
            {
                // These handlers are removed so the events do not keep a disposed control alive or
                // call into it.
                Saved -= GBControl_Saved;
                Firma.FirmaIdSelected -= Firma_FirmaIdSelected;
               if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reacts to Saved events that GBFälligkeitsliste_ReadyForLoadingChanged subscribed to.
        /// </summary>
        private void GBControl_Saved(object sender, EventArgs e)
        {
            // Saved can still fire after this control has been disposed. In that case the handler
            // unsubscribes and does nothing.
            if (this.IsDisposed)
            {
                Saved -= GBControl_Saved;
                return;
            }
            // Only saves coming from an incoming-invoice form change this list, so only those
            // trigger a reload.
            if (sender is GBEingangsrechnung)
                controller.Load();
        }

        /// <summary>
        /// Every reload goes through SetSelect(null), which ignores its argument.
        /// </summary>
        protected override void Requery()
        {
            SetSelect(null);
        }

        /// <summary>
        /// With no company the result is -1, and with Id 5 it is 5. PrintBuchungsübersicht looks up
        /// a company name only when the result is above 0.
        /// </summary>
        private int GetFirmaID()
        {
            // Returns -1 when no company is selected. The query receives that value as its
            // company.
            return Firma.Id.GetValueOrDefault(-1);
        }

        /// <summary>
        /// A new entry is created by the controller; this control adds no rows itself.
        /// </summary>
        protected override void Addnew()
        {
            controller.NewEingangsrechnung();
        }

        /// <summary>
        /// The selection arguments are not used. Each call reloads everything through the
        /// controller.
        /// </summary>
        public override void SetSelect(SelectEventArgs ea)
        {
            controller.Load();
        }

        public override bool CheckAll()
        {
            // A true result means errors were found. VerifyInputs runs only when the base check
            // passed, and any exception it throws counts as an error.
            bool controllerHasErrors = base.CheckAll();

            if (controllerHasErrors == false)
            {
                try
                {
                    controller.VerifyInputs();
                }
                catch (Exception)
                {
                    controllerHasErrors = true;
                }
            }

            // True here blocks the caller's save path when that path treats errors as blocking.
            return controllerHasErrors;
        }

		/// <summary>
		/// Speichert in der Datenbank die Änderungen in den Resultate und aktualisiert die Datentabelle.
		/// </summary>
		public override void SaveChanges()
		{
            // Saving is done entirely by the controller.
            controller.Save();
        }

        /// <summary>
        /// Druckt die aktuelle Auswertung aus,
        /// </summary>
        protected override void DoPrint(bool voransicht)
        {
            // With voransicht true the report opens as a preview, otherwise it is printed.
            controller.ReportGenerator.Value.Generate(voransicht);
        }

        /// <summary>
        /// Hooks BeforeWrite on each writer the generator creates, so every written cell passes
        /// through rp_BeforeWrite.
        /// </summary>
        private void ReportGenerator_InitializeReportWriter(object sender, VELVORA.Core.EventArgs<ReportWriter> e)
        {
            e.Value.BeforeWrite += rp_BeforeWrite;
        }

        private void rp_BeforeWrite(object sender, WriteGridEventArgs e)
        {
            // Only string values of this one mapping are shortened. All other columns and
            // non-string values pass through unchanged.
            if (e.ColumnStyle.MappingName == "#Eingangsrechnung#E_Rechnung" && e.Value is string)
            {
                var s = (string)e.Value;
                // Keep only the text before the first space, so "R-17 Text" prints as "R-17". With
                // no space, or a space at index 0, the value is left as it is.
                int pos = s.IndexOf(" ");
                if (pos > 0)
                    e.Value = s.Substring(0, pos);
            }
        }

        /// <summary>
        /// Ermittelt den Titel dieses Steuerelements.
        /// </summary>
        /// <returns> Der Titel </returns>
        public override string getTitel()
        {
            // For the hidden print copy the title is the base title followed by the date suffix
            // and, when a company is selected, its name in parentheses.
            return base.getTitel() + titelZusatz;
        }
        #endregion

        /// <summary>
		/// Liefert true, wenn dieses Steuerelement bei einem Doppelklick ausgeführt werden soll.
		/// </summary>
		public bool ExecuteOnDoubleClick
		{
			// A double click does not trigger Execute.
			get
			{
				return false;
			}
		}

        #region Private Member
        private int GetCurrentEingangsrechnungsId()
        {
            // Reads the Eingangsrechnung column of the focused row, which feeds
            // controller.CurrentEingangsrechnung.
            object cellValue = gridView1.GetRowCellValue(gridView1.FocusedRowHandle, gridColumnEingangsRechnung);
            // Returns -1 when no row is focused or the cell is not an int, for example on an empty
            // list.
            if (!(cellValue is int))
                return -1;
            return (int)cellValue;
        }

        /// <summary>
        /// Behandelt das Click-Ereignis der Export-Schaltfläche.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // The export date defaults to the last day of the previous month. On any day of March,
            // 1 March minus one day gives the last day of February.
            using (BuchungExportDetailForm form = new BuchungExportDetailForm() { Datum = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddDays(-1) })
            {
                // The export runs only when the dialog returns OK and a date is set.
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (form.Datum != null)
                    {
                        try
                        {
                            ExportiereUndDruckeBuchungen(form.Datum.Value, form.Voransicht);
                        }
                        catch (ApplicationException ex)
                        {
                            // ApplicationException messages are shown to the user. Any other
                            // exception type is not caught here.
                            ErrorMessage(ex.Message);
                        }
                    }
                }
                // Reload after every non-preview run, even if the dialog was cancelled. A preview
                // leaves the data as it was, so no reload is needed.
                if (!form.Voransicht)
                    OnAktualisieren();
            }
        }

        private void ExportiereUndDruckeBuchungen(DateTime datum, bool voransicht)
        {
            // Each export builds its own Autofac container, and disposing it at the end of
            // ExportiereUndDruckeBuchungen releases what it created.
            ContainerBuilder builder = new ContainerBuilder();
            builder.RegisterModule(new DataExportModule(true));
            // The export module receives the preview flag, the export kind for incoming invoices,
            // and the chosen date.
            builder.RegisterModule(new BuchungsExportModule(voransicht, ExportArt.Eingangsrechnungen, datum));
            using (var container = builder.Build())
            {
                // Export raises BuchFileWritten while it runs, so the overview is printed before
                // the container is disposed at the end of the using block.
                BuchungExport buch = container.Resolve<BuchungExport>();
                buch.BuchFileWritten += buch_BuchFileWritten;
                // buch_BuchFileWritten runs during this call, each time the event is raised.
                buch.Export(voransicht);
            }
        }

        private void buch_BuchFileWritten(object sender, System.EventArgs e)
        {
            // The sender is cast to BuchungExport, so only that type may raise this event.
            PrintBuchungsübersicht((BuchungExport)sender);
        }

        private void PrintBuchungsübersicht(BuchungExport buch)
        {
            // Only the select text of the first invoice booking entry is used to limit the
            // printout.
            string commandText = buch.Exporter.RechnungsBuchungen[0].GetSelect();
            // Drop the leading "select" keyword plus the two characters after it, so the rest of
            // the export query fits after "GBBuchung.ID #Buchung," in the join below. "select" is
            // 6 characters, so the text is cut from index 8.
            commandText = commandText.Substring("select".Length + 2);
            // A second, hidden list is built only to print the overview. It shares this control's
            // settings so the printout uses the same columns, and it is disposed once printing is
            // done.
            using (GBFälligkeitsliste fälligkeitslIste = new GBFälligkeitsliste() { Parent = this, Settings = this.Settings })
            {
                    // Limit the printed list to the bookings the export just wrote. The export
                    // query becomes a subquery, and joining it on GBBuchung.ID keeps only the
                    // matching rows.
                    fälligkeitslIste.fälligkeitsListeQuery.Join = $"\r\nJOIN \r\n(SELECT #Buchung \r\nFROM (\r\nSELECT GBBuchung.ID #Buchung,{commandText}\r\n)a) buchungen " +
                        $"ON buchungen.#Buchung=GBBuchung.ID";
                    // The hidden copy has its own Loading handlers, so its query gets this company
                    // from its own GetFirmaID before it loads.
                    fälligkeitslIste.controller.Load();

                    fälligkeitslIste.titelZusatz = ml.ml_string(4748, " bis ") + buch.Exporter.Datum.ToShortDateString();
                    // The company is read from this control, the same way the hidden copy's query
                    // reads it.
                    int firmaId = GetFirmaID();
                    // The company name is added to the title only for a real id. The -1 fallback
                    // skips it.
                    if (firmaId > 0)
                    {
                        // The name is fetched with a scalar query built from the numeric company
                        // id.
                        string firmaName = GBDB.Instance.CreateCommand("SELECT Name FROM GBFirma WHERE ID = " + firmaId.ToString()).ExecuteScalar().ToString();
                        fälligkeitslIste.titelZusatz += $" ({firmaName})";
                    }
                    // Assigned directly because the hidden list is not set up through the normal
                    // ready-for-loading path.
                    fälligkeitslIste.gridControl1.DataSource = fälligkeitslIste.controller.DataSource;

                    // Prints the hidden copy. Its title includes the titelZusatz built above, and
                    // it prints with the shared Settings.
                    fälligkeitslIste.OnDrucken();
            }
        }
        #endregion

        #region settings

        /// <summary>
        /// Returns the item stored under name, or null when no item has that name.
        /// </summary>
        public ISettingsItem GetSettingsItem(string name) {
            if (settingsDict.TryGetValue(name, out var item))
                return item;
            return null;
        }

        /// <summary>
        /// Hands out the dictionary itself, so callers see later changes to it.
        /// </summary>
        public IDictionary<string, ISettingsItem> Generate() {
            return settingsDict;
        }
        #endregion
    }
}
