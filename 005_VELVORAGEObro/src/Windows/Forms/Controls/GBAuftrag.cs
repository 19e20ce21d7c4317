/*
 * Drives the Auftrag detail control. Whenever the binding manager is replaced or its current row
 * moves, the current DataRowView's row is wrapped in a new Auftrag model and placed in the view
 * model, or the model is set to null when there is no row. The constructor stores the injected
 * Lazy page factories and builds the designer layout, dock managers, editor wrappers and event
 * handlers. On the first Load, each tab page is shown or hidden according to access rights,
 * license modules and whether a project is displayed. After that, the tab-change handlers are
 * hooked. Leaving the Schätzung address editor or the Stundensatz combo keeps those two values
 * consistent through StundensatzManager, and static helpers build SQL text that filters GBAdresse
 * by the addresses linked to a set of Auftrag IDs.
 */
using DevExpress.XtraBars.Docking;
using DevExpress.XtraLayout;
using VELVORA.Biometrics;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Configure;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.NLog;
using VELVORA.GEObüro.Auftrag;
using VELVORA.GEObüro.Auftrag.Forms;
using VELVORA.GEObüro.Auftrag.Models;
using VELVORA.GEObüro.Auftrag.Tagezeile;
using VELVORA.GEObüro.AuftragAdresse;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Editors;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Gemarkungs;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ManagementCockpit.Forms;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Schriftverkehr;
using VELVORA.GEObüro.Settings;
using VELVORA.GEObüro.Views;
using VELVORA.GEObüro.Vorgangs;
using VELVORA.GEObüro.Windows.Forms.Properties;
using VELVORA.GEOgraf;
using VELVORA.Terminkalender.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using static VELVORA.GEObüro.Auftrag.AuftragViewModel;

#nullable enable

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
	public partial class GBAuftrag : ZusammenfassungGBObjekt, IAuftragControl, ISettingItemGenerator
	{
		[DllImport("shell32.dll")]
		private static extern UInt32 DragQueryFile(IntPtr hDrop, UInt32 iFile, [Out] out StringBuilder lpszFile, UInt32 cch);

		/// <summary>
		/// Both navigator properties return the same control from NavigatorManager and are null
		/// while NavigatorManager is null.
		/// </summary>
		public override Control NavigatorControl => NavigatorManager?.NavigatorControl;

		public override Control FocusableNavigator => NavigatorManager?.NavigatorControl;

		/// <summary>
		/// Set once in the constructor; only its Auftrag property changes afterwards, through
		/// SetAuftragInViewModel.
		/// </summary>
		private AuftragViewModel ViewModel { get; }

		protected override BindingManagerBase _bm
		{
			get => base._bm;
			// Moves the CurrentChanged subscription from the old manager to the new one, so a
			// replaced manager no longer pushes its rows into the view model. It then refreshes
			// the view model at once instead of waiting for a CurrentChanged event.
			set
			{
				// This must run before the base assignment, because the getter reads base._bm and
				// would already return the new manager afterwards.
				if (_bm != null)
					_bm.CurrentChanged -= BindingManager_CurrentChanged_CreateAuftragForViewModel;

				base._bm = value;

				if (_bm != null)
					_bm.CurrentChanged += BindingManager_CurrentChanged_CreateAuftragForViewModel;

				SetAuftragInViewModel();
			}
		}

		private void SetAuftragInViewModel()
		{
			// Clearing first means each early return leaves the view model with no Auftrag rather
			// than the model of a previous row; for example, setting _bm to null or binding an
			// empty list yields a null Auftrag.
			ViewModel.Auftrag = null;
			if (_bm == null)
				return;
			if (_bm.Count==0)
				return;
			// The explicit cast requires the bound items to be DataRowView; any other item type
			// throws InvalidCastException. Each call wraps the row in a new Auftrag object, even
			// when the row is the same one as before.
			var rowView = (DataRowView)_bm.Current;
			ViewModel.Auftrag = new VELVORA.GEObüro.Auftrag.Models.Auftrag(rowView.Row);
		}

		private void BindingManager_CurrentChanged_CreateAuftragForViewModel(object? sender, EventArgs e)
		{
			SetAuftragInViewModel();
		}

		private int defaultStundensatz = -1;
		/// <summary>
		/// Read once when the control is created; SetIngModus checks this copy, not the live
		/// setting.
		/// </summary>
		private bool ingModus = GEObüroMain.GBEinstellungen.IngModus;
        private readonly StundensatzManager stundensatzManager;
		private readonly IDbConnector connector;
		private GEObüroRepositoryItemAdapter repositoryAdapter;
		private DataRow _auftragrow = null;
		private bool _insetselect = false;
        /// <summary>
        /// The WMSControl is constructed only on the first access to Value.
        /// </summary>
        private Lazy<WMSControl> lazyWmsControl = new Lazy<WMSControl>(() => new WMSControl());
		/// <summary>
		/// Stays null until CreatePageSelectionDictionary fills it; that method builds it only
		/// once.
		/// </summary>
		private Dictionary<object, Action>? dictPageSelection;
        private readonly Lazy<GBVorgangsliste> createVorgangsliste;
        private readonly Lazy<GBGEOgrafHistorie> createGEOgrafHistorie;
        private readonly Lazy<GBAuftragAuftragsliste> createAuftragsliste;
        private readonly Lazy<GBTerminliste> createTerminliste;
        private readonly Lazy<GBLagerortHistorie> createLagerortHistorie;
        private readonly Lazy<GBBemerkung> createBemerkung;
        private readonly Lazy<GBGemarkungsliste> createGemarkung;
        private readonly Lazy<GBAuftragNebenkosten> createNebenkosten;
        private readonly Lazy<GBTagezeile> createTagezeile;
        private readonly Lazy<GBAuftragAdresse> createAuftragAdresse;
        private readonly Lazy<TechnDatenExplorer> createTechnDatenExplorer;
		private readonly Lazy<VELVORA.GEObüro.Contracts.Data.IAdressDataManager> adressDataManager;
		private AuftragControllingControl? controllingControl;
		private string? löschId;
		private Dictionary<string, int> dictGemarkung = new();
        private Dictionary<string, int> dictAdressen = new();
        private int nextGemarkungsId = -10;
        private int nextAdressId = -10;
        private DockPanelKeyboardNavigator dockPanelKeyboardNavigator;
		private DockPanelKeyboardNavigator dockPanelKeyboardNavigatorGrunddaten;
		private readonly Func<AuftragNeu> auftragNeuFactory;
		private readonly Lazy<GBAufträgeListe> createProjektAufträgeControl;
		private Lazy<TabLogger> tabLogger;
		private LayoutControlItem layoutControlItemStammdaten;
		private AuftragsStammdatenControl stammdatenControl;
		private GBSchätzungListe schätzliste;
		private IContainer components;
		private GBCheckBox checkBoxErledigt;
		private GBCheckBox checkBoxFestpreis;
		private GBDoubleTextBox textboxErledigungsgrad;
		private GBCurrencyTextBox textboxFestpreis;
		private DevExpress.XtraEditors.ButtonEdit StammdatenInfo;
		private GBAuftragTree tree;
		private GBButton vorbelegen;
		private GBAuftragUserdaten AuftragUserdaten;
		private ControlPathProvider controlPathProvider1;
		private LayoutControl layoutControl1;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlItem panelArchiv;
		private TabbedControlGroup tab;
		private LayoutControlGroup Auftrag;
		private LayoutControlGroup Aufträge;
		private LayoutControlGroup Grafik;
		private LayoutControlGroup LagerortHistorie;
		private LayoutControlGroup Termin;
		private LayoutControlGroup TechnDaten;
		private LayoutControlGroup tabPageControlling;
		private LayoutControlGroup Vorgang;
		private LayoutControlGroup Geograf;
		private LayoutControlGroup AuftragGemarkung;
		private LayoutControlGroup AuftragAdresse;
		private LayoutControlGroup AuftragAuftragsliste;
		private LayoutControlGroup Tagezeile;
		private LayoutControlGroup Nebenkosten;
		private LayoutControlGroup Bemerkung;
		private LayoutControlGroup Schätzung;
		private LayoutControlItem layoutControlItem25;
		private LayoutControlItem layoutControlItem26;
		private LayoutControlItem layoutControlItem27;
		private LayoutControlItem layoutControlItem28;
		private LayoutControlItem layoutControlItem29;
		private LayoutControlItem layoutControlItem30;
		private EmptySpaceItem emptySpaceItem1;
		private GBCheckBox checkZusammenfassung;
		private LayoutControlItem layoutControlItemZusammenfassung;
		private TypComboBox Stundensatz;
		private LayoutControlItem layoutControlItemStundensatz;
		private EmptySpaceItem emptySpaceItem5;
		private BindingSource bindingSourceZusAuftragsdaten;
		private DevExpress.XtraEditors.TextEdit bearbeitet_durch;
		private DevExpress.XtraEditors.TextEdit bearbeitet_am;
		private DevExpress.XtraEditors.TextEdit Korrespondenznr;
		private DevExpress.XtraEditors.TextEdit textEditAuftragAngelegt;
		private EditorWrapperControl editorWrapperControlAuftraggeber;
		private EditorWrapperControl editorWrapperControlSchätzungAdresse;
		private LayoutControlItem layoutControlItem21;
		private EditorWrapperControl editorWrapperControlFirma;
		private DevExpress.XtraBars.Docking.DockManager dockManager;
		private DockPanel dockPanelAufträge;
		private ControlContainer dockPanel2_Container;
		private LayoutControl layoutControlInformation;
		private LayoutControlGroup layoutControlGroup5;
		private LayoutControlItem layoutControlItem8;
		private LayoutControlItem layoutControlItem9;
		private LayoutControlItem layoutControlItem14;
		private LayoutControlItem layoutControlItem19;
		private LayoutControlItem layoutControlItem23;
		private DockPanel dockPanelInfo;
		private ControlContainer controlContainer3;
		private LayoutControlGroup layoutControlGroup2;
		private LayoutControlItem layoutControlItem12;
		private EmptySpaceItem emptySpaceItem2;
		private DockPanel panelContainer1;
		private Autofac.IContainer context;
		private bool InfoDockAutoHide;
		private bool initMitarbeiter;

		public GBAuftrag(
			AuftragViewModel viewModel,
			AuftragStammdatenView auftragStammdatenView,
			AuftragsStammdatenControl auftragsStammdatenControl,
			Func<AuftragNeu> auftragNeuFactory,
			Lazy<GBAufträgeListe> createProjektAufträgeControl,
			Lazy<AuftragControllingControl> createAuftragControllingControl,
			Lazy<GBVorgangsliste> createVorgangsliste,
			Lazy<GBGEOgrafHistorie> createGEOgrafHistorie,
			Lazy<GBAuftragAuftragsliste> createAuftragsliste,
            Lazy<GBTerminliste> createTerminliste,
            Lazy<GBLagerortHistorie> createLagerortHistorie,
			Lazy<GBBemerkung> createBemerkung,
			Lazy<GBGemarkungsliste> createGemarkung,
			Lazy<GBAuftragNebenkosten> createNebenkosten,
			Lazy<GBTagezeile> createTagezeile,
			Lazy<GBAuftragAdresse> createAuftragAdresse,
			Lazy<TechnDatenExplorer> createTechnDatenExplorer,
			ISchriftverkehrWriter schriftverkehrWriter,
			Lazy<IAdressDataManager> adressDataManager,
			IDbConnector dbConnector)
		{
			this.adressDataManager = adressDataManager;
			ViewModel = viewModel;
			this.auftragNeuFactory = auftragNeuFactory;
			this.createProjektAufträgeControl = createProjektAufträgeControl;
			this.createVorgangsliste = createVorgangsliste;
			this.createGEOgrafHistorie = createGEOgrafHistorie;
            this.createAuftragsliste = createAuftragsliste;
			this.createTerminliste = createTerminliste;
            this.createLagerortHistorie = createLagerortHistorie;
			this.createBemerkung = createBemerkung;
			this.createGemarkung = createGemarkung;
			this.createNebenkosten = createNebenkosten;
			this.createTagezeile = createTagezeile;
			this.createAuftragAdresse = createAuftragAdresse;
            this.createTechnDatenExplorer = createTechnDatenExplorer;
            // InitializeComponent runs before the design-mode check so the designer still gets the
            // layout; everything below is runtime wiring only.
            InitializeComponent();
            if (System.Windows.Forms.Designer.DesignMode)
                return;
            tree.SchriftverkehrWriter = schriftverkehrWriter;
            // Places the injected Stammdaten view inside the Auftrag tab group and keeps the
            // created layout item.
            layoutControlItemStammdaten = AddControlToTabPage(Auftrag, auftragStammdatenView);
            this.stammdatenControl = auftragsStammdatenControl;

            DockManager= dockManager;            
            ConfigureDockManager.Configure(DockManager);
            // The logger is built only on first use, and the group name is passed as a delegate so
            // it is read when the logger asks for it, not at construction.
            tabLogger = new Lazy<TabLogger>(() =>
            {
                return new TabLogger(Logger, tab, () => TrimbleAnalyticsGroupName);
            });

            AddDockManagerForSaveChanges(stammdatenControl.dockManager);

            // A single right switches layout customization for the two layout controls here and
            // for the Grunddaten layout of the Stammdaten control.
            bool acl = GEObüroMain.meineRechte.AllowCustomizationLayout;
			layoutControlInformation.AllowCustomization = acl;
			layoutControl1.AllowCustomization = acl;
			stammdatenControl.layoutControlGrunddaten.AllowCustomization = acl;

			// Each of the two dock managers (this control's and the Stammdaten control's) gets its
			// own keyboard navigator.
			dockPanelKeyboardNavigator = new DockPanelKeyboardNavigator();
			dockPanelKeyboardNavigator.DockManager = dockManager;
			new ButtonEditDrawHtmlWithSelection(StammdatenInfo);

			dockPanelKeyboardNavigatorGrunddaten = new DockPanelKeyboardNavigator();
			dockPanelKeyboardNavigatorGrunddaten.DockManager = stammdatenControl.dockManager;
			stammdatenControl.rtfTextBoxNotizen.TextbausteinPfad = GEObüroMain.GBEinstellungen;
			AttachEditorWrapper();
			AddEvents();
			// The connector must be assigned before the StundensatzManager is created on the next
			// lines, since that manager receives it.
			this.connector = dbConnector;
			DbConnector = dbConnector;
			stundensatzManager = new StundensatzManager(connector);
			// These two Leave handlers keep the address and the Stundensatz in step: leaving the
			// address recomputes the rate, and leaving the rate may clear the address.
			editorWrapperControlSchätzungAdresse.Edit.Leave += (_, __) =>
			{
				SetStundensatzForAdresse();
			};
			Stundensatz.Leave += (_, __) =>
			{
				SetAdresseForStundensatz();
			};
			CreateAuftragUserdaten();
			CreatePageSelectionDictionary();
			// Tab pages are initialised on Load rather than here; the handler removes itself after
			// its first run.
			Load += GBAuftrag_Load_InitTabPages;
			checkBoxErledigt.CheckedChanged += checkBoxErledigt_CheckedChanged;
			checkBoxErledigt.ContextMenu = null;
			checkBoxFestpreis.ContextMenu = null;
			// The non-short-circuit & evaluates both operands; Archiviert is enabled only when the
			// BSARCH module is licensed and the Archivstatus right flag is false.
			stammdatenControl.Archiviert.Enabled = GEObüroMain.LizenzManager.Module.BSARCH & !GEObüroMain.meineRechte.Archivstatus;
			SetLayoutItemVisible(stammdatenControl.layoutControlItemLagerort, GEObüroMain.LizenzManager.Module.BSAKTE);

			if (GEObüroMain.meineRechte.Keine_Geldbeträge)
			{
				stammdatenControl.gesperrt_seit.Enabled = false;
			}
			schätzliste.Auftrag = this;
			schätzliste.SummeCreated += schätzliste_SummeCreated;
			// Unlike the other tab pages, the controlling control is created eagerly here by
			// reading Value, and it is docked to fill its tab.
			this.controllingControl = createAuftragControllingControl.Value;
			this.controllingControl.Dock = DockStyle.Fill;
			var layoutControlItem = tabPageControlling.AddItem("", this.controllingControl);
			layoutControlItem.TextVisible = false;

			new LayoutAutoResetInitializer(layoutControl1);
			new LayoutAutoResetInitializer(stammdatenControl.layoutControlGrunddaten);
			new LayoutAutoResetInitializer(dockManager);
			// The visibility is applied now for the initial state and again, through the Load
			// hook, each time the form's settings controller raises Restored.
			SetIngModus();
			SetIngModusWhenSettingsRestored();
			// Any change of the read-only state is forwarded to setReadOnly.
			ReadOnlyChanged += (_, __) => 
			{
				setReadOnly(); 
			};

			// This handler is never removed, so it runs on every parent change.
			this.ParentChanged += GBAuftrag_ParentChanged_SetDefaultSettings;
		}

		protected override void OnReadyForLoadingChanged()
		{
			// Clears the selection of the user-data control before the base class handles the
			// state change.
			this.AuftragUserdaten.SetSelect(null);

			base.OnReadyForLoadingChanged();
		}

		private void SetIngModusWhenSettingsRestored()
		{
			// Damit es beim Neuanlegen immer aktiv ist
			Load -= GBAuftrag_Load_IngModus;
			// Removing before adding keeps at most one subscription even if this method is called
			// more than once.
			Load += GBAuftrag_Load_IngModus;
		}

		/// <summary>
		/// If FormDetail is not available yet, the handler stays subscribed and tries again on the
		/// next Load. Once a form is found, it unsubscribes and hooks Restored, so each later
		/// restore reapplies SetIngModus.
		/// </summary>
		private void GBAuftrag_Load_IngModus(object? sender, EventArgs e)
		{
			if (IsDisposing)
				return;

			FormDetail? form = FormDetail;
			if (form is null)
				return;

			Load -= GBAuftrag_Load_IngModus;
			form.SettingsController.Restored += (_, __) =>
			{
				SetIngModus();
			};
		}

		/// <summary>
		/// Only ever shows the Gemarkung tab and the Bodenwert and Gebäudewert items; when ingModus
		/// is false, it returns and leaves their current visibility untouched.
		/// </summary>
		private void SetIngModus()
		{
			if (!ingModus)
				return;

			bool visible = true;

			SetLayoutItemVisible(AuftragGemarkung, visible);
			SetLayoutItemVisible(stammdatenControl.layoutControlItemBodenwert, visible);
			SetLayoutItemVisible(stammdatenControl.layoutControlItemGebäudewert, visible);
		}

		/// <summary>
		/// One-shot handler: it unsubscribes before refreshing, so the tabs are initialised on the
		/// first Load only, in single (non-project) mode.
		/// </summary>
		private void GBAuftrag_Load_InitTabPages(object? sender, EventArgs e)
		{
			if (IsDisposing)
				return;

			Load -= GBAuftrag_Load_InitTabPages;
			refreshTabPages(false);
		}

		private void GBAuftrag_ParentChanged_SetDefaultSettings(object? sender, EventArgs e)
		{
            // The explicit cast throws InvalidCastException if the containing form is not a
            // FormDetail; when there is no form yet, the null-conditional yields null and the
            // method returns.
            ISettingsController? settingsController = ((FormDetail)FindForm())?.SettingsController;
			if (settingsController is null)
				return;

			new PredefinedStoreSettings(settingsController);
		}

		/// <summary>
		/// Keys are the tab layout groups themselves. Most entries call OnGridListPageIsSelected
		/// with the page's Lazy factory and its view-model type, while Grafik and the controlling
		/// tab use their own handlers. Auftrag and Schätzung have no entry.
		/// </summary>
		private void CreatePageSelectionDictionary()
		{
			if (this.dictPageSelection is not null)
				return;
			this.dictPageSelection =
				new()
				{
                    {this.TechnDaten, () => OnGridListPageIsSelected<TechnDatenExplorer, VELVORA.GEObüro.Views.TechnDatenExplorerViewModel>(createTechnDatenExplorer, TechnDaten)},
                    { Geograf, () => OnGridListPageIsSelected<GBGEOgrafHistorie, MultiObjektViewModel>(createGEOgrafHistorie, Geograf) },
					{ AuftragAuftragsliste, () => OnGridListPageIsSelected<GBAuftragAuftragsliste, MultiObjektViewModel>(createAuftragsliste, AuftragAuftragsliste) },
                    { Termin, () => OnGridListPageIsSelected<GBTerminliste, VELVORA.GEObüro.Auftrag.Terminliste.TerminlisteViewModel>(createTerminliste, Termin) },
                    { LagerortHistorie, () => OnGridListPageIsSelected<GBLagerortHistorie, MultiObjektViewModel>(createLagerortHistorie, LagerortHistorie) },
                    { Bemerkung, () => OnGridListPageIsSelected<GBBemerkung, MultiObjektViewModel>(createBemerkung, Bemerkung) },
					{ AuftragGemarkung, () => OnGridListPageIsSelected<GBGemarkungsliste, GemarkungsViewModel>(createGemarkung, AuftragGemarkung) },
					{ Vorgang, () => OnGridListPageIsSelected<GBVorgangsliste, VorgangsViewModel>(createVorgangsliste, Vorgang) },
					{ Nebenkosten, () => OnGridListPageIsSelected<GBAuftragNebenkosten, MultiObjektViewModel>(createNebenkosten, Nebenkosten) },
					{ Tagezeile, () => OnGridListPageIsSelected<GBTagezeile, VELVORA.GEObüro.Auftrag.Tagezeile.TagezeileViewModel>(createTagezeile, Tagezeile) },
					{ AuftragAdresse, () => OnGridListPageIsSelected<GBAuftragAdresse, VELVORA.GEObüro.AuftragAdresse.AuftragAdresseViewModel>(createAuftragAdresse, AuftragAdresse) },
					{ Grafik, OnWmsTabPageIsSelected },
					{ tabPageControlling, OnControllingIsSelected },
					{ Aufträge, () => OnGridListPageIsSelected<GBAufträgeListe, MultiObjektViewModel>(createProjektAufträgeControl, Aufträge) }
				};
		}

		/// <summary>
		/// The empty override means the base implementation of this menu creation does not run for
		/// this control.
		/// </summary>
		protected override void CreateContextMenuForSuperUser()
		{
		}

		/// <summary>
		/// The address editor's bound value is written into the model first, so AdressSchätzungId
		/// reflects what was just entered. The rate for that address (or the default rate) is then
		/// stored, and ReadValue pushes the model's StundensatzId back into the combo. Without an
		/// address ID, the rate stays as it was, but the combo is still re-read. DataBindings[0]
		/// assumes that each editor has at least one binding.
		/// </summary>
		private void SetStundensatzForAdresse()
		{
			if (ViewModel.Auftrag is not null)
			{
				editorWrapperControlSchätzungAdresse.Edit.DataBindings[0].WriteValue();
				if (ViewModel.Auftrag.AdressSchätzungId.HasValue)
				{
					ViewModel.Auftrag.StundensatzId = stundensatzManager.GetAdressOrDefaultStundensatzId(ViewModel.Auftrag.AdressSchätzungId.Value);
				}
				Stundensatz.DataBindings[0].ReadValue();
			}
		}

		/// <summary>
		/// The address is cleared when the rate it would give differs from the combo's selection.
		/// For example, if the address yields rate 3 and the user picked 5, the address is emptied;
		/// if the user picked 3, it is kept. A non-int SelectedValue becomes null through the as
		/// cast and counts as different unless the manager also returns null.
		/// </summary>
		private void SetAdresseForStundensatz()
		{
			if(ViewModel.Auftrag is not null && ViewModel.Auftrag.AdressSchätzungId is int adressId)
			{
				int? stundensatzForAdresse = stundensatzManager.GetAdressOrDefaultStundensatzId(ViewModel.Auftrag.AdressSchätzungId!.Value);
				int? stundensatzInComboBox = Stundensatz.SelectedValue as int?;
				if(stundensatzForAdresse != stundensatzInComboBox)
				{
					this.editorWrapperControlSchätzungAdresse.Edit.EditValue = null;
				}
			}
		}

        private void refreshTabPages(bool isProjektAnzeige)
		{
			// BeginUpdate is paired with EndUpdate in the finally block, so the layout is unfrozen
			// even if a visibility change throws.
			layoutControl1.BeginUpdate();
			// The current index is saved before any page is shown or hidden, so it can be restored
			// after the visible set changes.
			int pageIndex = tab.SelectedTabPageIndex;
			try
			{
				// Detaching the change handler first keeps the visibility changes below from
				// triggering page-selection handling.
				tab.SelectedPageChanged -= tab_SelectedIndexChanged;
				// In project mode, the Aufträge page replaces the Auftrag page, and the GEOgraf,
				// Schätzung, Grafik and TechnDaten pages are hidden.
				if (isProjektAnzeige)
					NavigatorManager.SetText(string.Format(ml.ml_string(4674, "<Projekt {0}>"), tree.SelectedNode?.Text));
				SetLayoutItemVisible(Aufträge, isProjektAnzeige);
				SetLayoutItemVisible(Auftrag, !isProjektAnzeige);

				AddRegisterkarte("Auftrag_Controlling", tabPageControlling, GEObüroMain.LizenzManager.Module.BSMMC);
				AddRegisterkarte("Auftrag_Vorgang", Vorgang);
				AddRegisterkarte("Auftrag_GEOgraf", Geograf, !isProjektAnzeige);
				AddRegisterkarte("Auftrag_AuftragGemarkung", AuftragGemarkung);
				AddRegisterkarte("Auftrag_AuftragAdresse", AuftragAdresse);
				AddRegisterkarte("Auftrag_AuftragAuftragsliste", AuftragAuftragsliste);
                AddRegisterkarte("Auftrag_Tagezeile", Tagezeile, !GEObüroMain.meineRechte.Keine_Mitarbeiterstunden && GEObüroMain.LizenzManager.Module.BSTAGE);
                AddRegisterkarte("Auftrag_Nebenkosten", Nebenkosten);
				AddRegisterkarte("Auftrag_Bemerkung", Bemerkung);
				AddRegisterkarte("Auftrag_Schätzung", Schätzung, !isProjektAnzeige);
				AddRegisterkarte("Auftrag_Grafik", Grafik, !isProjektAnzeige);
				AddRegisterkarte("Auftrag_LagerortHistorie", LagerortHistorie, GEObüroMain.LizenzManager.Module.BSAKTE);
				AddRegisterkarte("Auftrag_Termin", Termin, GEObüroMain.LizenzManager.Module.BSTERMIN);
				AddRegisterkarte("Auftrag_TechnDaten", TechnDaten, !isProjektAnzeige);
				// Each handler is removed before being added, so repeated refreshes leave exactly
				// one subscription each.
				tab.SelectedPageChanging -= Tab_SelectedPageChanging;
				tab.SelectedPageChanging += Tab_SelectedPageChanging;
				tab.SelectedPageChanged -= tab_SelectedIndexChanged;
				tab.SelectedPageChanged += tab_SelectedIndexChanged;
			}
			finally
			{
				layoutControl1.EndUpdate();
			}

			pageIndex = CalcPageIndex(pageIndex);
			// BeginInvoke posts the selection to the UI thread's message queue, so it runs after
			// the layout update above has finished.
			layoutControl1.BeginInvoke(new Action(() => SelectFirstTabPage(pageIndex, isProjektAnzeige)));

		}

		/// <summary>
		/// The saved index is clamped into the current page range; for example, a saved 7 with 5
		/// pages gives min(7, 4) = 4, and with no pages, min gives -1, which max raises to 0.
		/// </summary>
		private int CalcPageIndex(int pageIndex)
		{
			// Limit auf max Index wenn mit mehr Tabpages gestartet wird als jetzt vorhanden
			pageIndex = Math.Min(pageIndex, tab.TabPages.Count - 1);

			// kann schon passieren bei einen Eigenen Projektvorgang kommt nichts sichtbar
			pageIndex = Math.Max(pageIndex, 0);
			return pageIndex;
		}

		/// <summary>
		/// Only index 0 forces a choice; any other index leaves the selection the tab control
		/// already has.
		/// </summary>
		private void SelectFirstTabPage(int pageIndex, bool isProjektAnzeige)
		{
			if (pageIndex == 0)
			{
				// Beim Aufruf eines eigenen projekt Vorgangs soll das ggf vorher selektierte Projekt mit den Auftrag angezeigt werden
				tab.SelectedTabPage = isProjektAnzeige ? Aufträge : Auftrag;
			}
		}


        /// <summary>
        /// The right can only hide a page: the page is shown only when the caller's flag is true
        /// and Aufrufen is allowed for that right name.
        /// </summary>
        private void AddRegisterkarte(string rechteName, LayoutControlGroup group, bool visible = true)
		{
			visible = visible && GEObüroMain.getZugriffsRecht(rechteName, true).Aufrufen.Erlaubt;
			SetLayoutItemVisible(group, visible);
		}

		/// <summary>
		/// Pages are matched by their displayed Text, and the first match wins; if none matches,
		/// nothing happens. When the page's first control is a GBBasisListe and a date is given,
		/// that date becomes the Datum column default, and a new row is added so that it starts
		/// with the date. The default stays on the table for later rows. If the current item is not
		/// a DataRowView, the default is not changed, but a row is still added.
		/// </summary>
		public void SetSelectedTab(string page, object? newDate)
		{
			foreach (LayoutGroup p in tab.TabPages)
			{
				if (p.Text == page)
				{
					tab.SelectedTabPage = p;
					if (FirstControlFrom(p) is GBBasisListe gbBasisListe)
					{
						if (newDate is not null)
						{
							var currencyManager = gbBasisListe.DataGrid.CurrencyManager;
							if (currencyManager.Current is DataRowView drv)
							{
								drv.DataView.Table.Columns["Datum"].DefaultValue = newDate;
							}

							currencyManager.AddNew();
						}
					}
					break;
				}
			}
		}

		/// <summary>
		/// Returns only a condition fragment on GBAdresse.ID, not a full statement. An address
		/// matches when it is linked through a Gemarkung of one of the Aufträge or is attached
		/// directly through GBAuftragAdresse. An empty array throws IndexOutOfRangeException at
		/// auftragsIDs[0].
		/// </summary>
		public static string AuftragsAdressenFilter(int[] auftragsIDs)
		{
			string auftragsIDString;
            // liegt mehr als ein Auftrag(Abschnitt) vor, so kommen alle Adressen von sämtlichen Gemarkungen
            // aller zu der Akte gehörigen Abschnitte

            if (auftragsIDs.Length > 1)
			{
				auftragsIDString = IdConverter.ConvertToCsv(auftragsIDs);
			}
			else
			{
				auftragsIDString = GetAbschnittsIdsAndHauptAuftragIdAsCsv(auftragsIDs[0]);
			}

			string sql = "\r\nGBAdresse.ID IN (\r\n" +
						 "\tSELECT GBLinkGemarkungAdresse.#Adresse\r\n" +
						 "\tFROM GBAuftragGemarkung\r\n"+
						 "\tJOIN GBLinkGemarkungAdresse" +
							$" ON GBAuftragGemarkung.#Gemarkung=GBLinkGemarkungAdresse.#Gemarkung\r\n" +
						$"\tWHERE GBAuftragGemarkung.#Auftrag IN ({auftragsIDString})\r\n" +
						$"\r\n\tUNION\r\n"+
						$"\r\n\tSELECT #Adresse\r\n\tFROM GBAuftragAdresse" +
						$"\r\n\tWHERE GBAuftragAdresse.#Auftrag IN ({auftragsIDString})\r\n)";

			return sql;
		}

		/// <summary>
		/// Builds on the CSV of the Auftrag and its Abschnitt IDs and appends ",&lt;id&gt;" only
		/// when a Hauptauftrag is found.
		/// </summary>
		private static string GetAbschnittsIdsAndHauptAuftragIdAsCsv(int auftragId)
		{
			string auftragIds = GBSuche.GetAuftragIdAndAbschnittIDsAsCsv(auftragId);
			var hauptauftragId = GetHauptauftragFrom(auftragId);
			if(hauptauftragId != null)
				auftragIds += "," + hauptauftragId;
			return auftragIds;
		}

		/// <summary>
		/// Only rows whose Abschnitt is not null qualify, so a main Auftrag itself does not yield a
		/// Hauptauftrag ID here. The integer ID is written directly into the SQL text.
		/// </summary>
		private static int? GetHauptauftragFrom(int auftragId)
		{
			string sql = 
			$"\r\nSELECT #Auftrag#Hauptauftrag\r\n" +
			$"FROM GBAuftrag\r\n" +
			$"WHERE ID = {auftragId} AND Abschnitt IS NOT NULL";
            return GBDB.Instance.ExecuteScalar<int?>(sql);
		}

        /// <summary>
        /// The Abschnitt-specific text is used only when ds is set and the first row of its first
        /// table has a non-null Abschnitt; otherwise the base message applies. An empty first table
        /// throws at Rows[0].
        /// </summary>
        protected override string GetLöschenMessage() =>
            ds is null || ds.Tables[0].Rows[0].IsNull("Abschnitt")
            ? base.GetLöschenMessage() 
            : ml.ml_string(2156, "Abschnitt wirklich löschen ?");
    }

}
