/*
 * Shows one order record in a tabbed detail view with docked panels. The constructor stores lazy
 * factories for the child list controls, builds the designer layout, wires editor and binding
 * events, and enables or hides items according to licence modules and user rights. The _bm
 * override keeps ViewModel.Auftrag on the current DataRowView of whichever binding manager is
 * attached. On the first Load, refreshTabPages shows or hides each tab page, and dictPageSelection
 * maps the tab groups to actions that build their content through the lazy factories. Static
 * helpers build an SQL filter for addresses, and Dispose releases the container, the child
 * controls and the keyboard navigators.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Editors;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Editors;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public partial class GBAuftrag : ZusammenfassungGBObjekt, IAuftragControl, VELVORA.Core.Contracts.Settings.ISettingItemGenerator {
    private int defaultStundensatz = -1;
    /// <summary>
    /// Read once when the control is constructed, so later changes to the setting do not reach this
    /// instance; SetIngModus only acts when it is true.
    /// </summary>
    private bool ingModus = VELVORA.GEObüro.Windows.Forms.GEObüroMain.GBEinstellungen.IngModus;
    /// <summary>
    /// The WMS control is only constructed on the first access to Value.
    /// </summary>
    private Lazy<WMSControl> lazyWmsControl = new(() => new WMSControl());
    private string settingsGeneratorFilter;
    private Dictionary<string, int> dictGemarkung = new();
    private Dictionary<string, int> dictAdressen = new();
    /// <summary>
    ///     Bei neu eingefügten Gemarkungen, müssen auch die Gemarkungen, welche noch nicht in der Datenbank sind aber
    ///     in der Tabelle GBLinkGemarkungAdresse, verfügbar sein. Deshalb, schreibe ich hier in Spiegelsymmetrie, die
    ///     IDs der Gemarkungen und den Text der Gemarkungen auf.
    /// </summary>
    private int nextGemarkungsId = -10;

    /// <summary>
    /// Starts at -10, the same as nextGemarkungsId.
    /// </summary>
    private int nextAdressId = -10;
    /// <summary>
    /// SetAuftragInViewModel sets Auftrag here; it is null while there is no binding manager or the
    /// bound list is empty.
    /// </summary>
    private Auftrag.AuftragViewModel ViewModel { get; }
    private readonly VELVORA.GEObüro.DAL.StundensatzManager stundensatzManager;
    private readonly VELVORA.Core.Contracts.Data.IDbConnector connector;
    private GEObüroRepositoryItemAdapter repositoryAdapter;
    private DataRow _auftragrow;

    /// <summary>
    /// Each factory builds its child control only when Value is first read, through
    /// dictPageSelection; Dispose then releases the first control of each tab page.
    /// </summary>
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
    private ManagementCockpit.Forms.AuftragControllingControl controllingControl;
    /// <summary>
    /// Put into the text returned by getDeleteMessage.
    /// </summary>
    private string löschId;
    /// <summary>
    /// Both navigators are created in the constructor, one for this control's dock manager and one
    /// for the Stammdaten dock manager, and both are disposed in Dispose.
    /// </summary>
    private DockPanelKeyboardNavigator dockPanelKeyboardNavigator;
    private DockPanelKeyboardNavigator dockPanelKeyboardNavigatorGrunddaten;
    private readonly Func<AuftragNeu> auftragNeuFactory;
    private Lazy<Core.Forms.NLog.TabLogger> tabLogger;
    private LayoutControlItem layoutControlItemStammdaten;
    private Auftrag.Forms.AuftragsStammdatenControl stammdatenControl;
    private readonly Lazy<IAdressDataManager> adressDataManager;
    private GBSchätzungListe schätzliste;
    private System.ComponentModel.IContainer components;
    private GBCheckBox checkBoxErledigt;
    private GBCheckBox checkBoxFestpreis;
    private GBDoubleTextBox textboxErledigungsgrad;
    private GBCurrencyTextBox textboxFestpreis;
    private ButtonEdit StammdatenInfo;
    private GBAuftragTree tree;
    private GBButton vorbelegen;
    private GBAuftragUserdaten AuftragUserdaten;
    private VELVORA.GEObüro.Forms.Settings.ControlPathProvider controlPathProvider1;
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
    private TextEdit bearbeitet_durch;
    private TextEdit bearbeitet_am;
    private TextEdit Korrespondenznr;
    private TextEdit textEditAuftragAngelegt;
    private EditorWrapperControl editorWrapperControlAuftraggeber;
    private EditorWrapperControl editorWrapperControlSchätzungAdresse;
    private LayoutControlItem layoutControlItem21;
    private EditorWrapperControl editorWrapperControlFirma;
    private DockManager dockManager;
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
    /// <summary>
    /// Disposed and set to null in Dispose before the other components.
    /// </summary>
    private Autofac.IContainer context;
    private bool InfoDockAutoHide;
    private bool initMitarbeiter;

    /// <summary>
    /// The old manager is unhooked before it is replaced, so it stops driving the view model. After
    /// the swap the view model is set at once, without waiting for the new manager to raise
    /// CurrentChanged.
    /// </summary>
    protected override BindingManagerBase _bm {
        get => base._bm;
        set {
            // ReSharper disable once DelegateSubtraction
            if (_bm != null) {
                _bm.CurrentChanged -= BindingManager_CurrentChanged_CreateAuftragForViewModel;
            }

            base._bm = value;

            if (_bm != null) {
                _bm.CurrentChanged += BindingManager_CurrentChanged_CreateAuftragForViewModel;
            }

            SetAuftragInViewModel();
        }
    }

    /// <summary>
    /// Auftrag is cleared first, so each early return leaves it null. Example: an attached manager
    /// with Count 0 leaves Auftrag null. The cast requires Current to be a DataRowView; any other
    /// object throws InvalidCastException.
    /// </summary>
    private void SetAuftragInViewModel() {
        ViewModel.Auftrag = null;

        if (_bm == null) {
            return;
        }

        if (_bm.Count == 0) {
            return;
        }

        var drv = (DataRowView)_bm.Current;
        ViewModel.Auftrag = new Auftrag.Models.Auftrag(drv.Row);
    }

    private void BindingManager_CurrentChanged_CreateAuftragForViewModel(object sender, EventArgs e) => SetAuftragInViewModel();
    private bool _insetselect;
    private Dictionary<object, Action> dictPageSelection;

    /// <summary>
    /// The fields are assigned before InitializeComponent, so the lazy factories already exist when
    /// the designer code runs.
    /// </summary>
    public GBAuftrag(
        Auftrag.AuftragViewModel viewModel,
        Auftrag.Forms.AuftragStammdatenView auftragStammdatenView,
        Auftrag.Forms.AuftragsStammdatenControl auftragsStammdatenControl,
        Func<AuftragNeu> auftragNeuFactory,
        Lazy<ManagementCockpit.Forms.AuftragControllingControl> createAuftragControllingControl,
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
        Schriftverkehr.ISchriftverkehrWriter schriftverkehrWriter,
        Lazy<IAdressDataManager> adressDataManager) {
        this.adressDataManager = adressDataManager;
        ViewModel = viewModel;
        this.auftragNeuFactory = auftragNeuFactory;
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

        InitializeComponent();

        if (System.Windows.Forms.Designer.DesignMode) {
            // wenn designer, dann soll es hiermit enden.
            return;
        }

        tree.SchriftverkehrWriter = schriftverkehrWriter;
        // The Stammdaten view goes into the Auftrag tab group, and the returned layout item is
        // kept.
        layoutControlItemStammdaten = AddControlToTabPage(Auftrag, auftragStammdatenView);
        stammdatenControl = auftragsStammdatenControl;

        DockManager = dockManager;
        Core.Forms.Configure.ConfigureDockManager.Configure(DockManager);

        // The logger is only built when first used and reads the group name through a delegate at
        // that time.
        tabLogger = new Lazy<Core.Forms.NLog.TabLogger>(() => new Core.Forms.NLog.TabLogger(Logger, tab, () => TrimbleAnalyticsGroupName, null));

        AddDockManagerForSaveChanges(stammdatenControl.dockManager);

        // The direct cast throws if Navigator is any other combo type.
        GBComboBoxAuftrag navigator = (GBComboBoxAuftrag)Navigator;
        navigator.ForceNurLaufendeEinträge = null;

        // One right controls whether the user may customise all three layout controls.
        bool hasAllowCustomizationLayout = VELVORA.GEObüro.Windows.Forms.GEObüroMain.meineRechte.AllowCustomizationLayout;
        layoutControlInformation.AllowCustomization = hasAllowCustomizationLayout;
        layoutControl1.AllowCustomization = hasAllowCustomizationLayout;
        stammdatenControl.layoutControlGrunddaten.AllowCustomization = hasAllowCustomizationLayout;

        dockPanelKeyboardNavigator = new DockPanelKeyboardNavigator {
            DockManager = dockManager
        };

        new Core.Forms.Behaviors.ButtonEditDrawHtmlWithSelection(StammdatenInfo);

        dockPanelKeyboardNavigatorGrunddaten = new DockPanelKeyboardNavigator {
            DockManager = stammdatenControl.dockManager
        };

        stammdatenControl.rtfTextBoxNotizen.TextbausteinPfad = VELVORA.GEObüro.Windows.Forms.GEObüroMain.GBEinstellungen;

        AttachEditorWrapper();
        AddEvents();

        // The connector and the rate manager have to exist before the two Leave handlers below
        // run, because both handlers call stundensatzManager.
        connector = VELVORA.GEObüro.Data.OleDb.GBDB.Instance;
        stundensatzManager = new VELVORA.GEObüro.DAL.StundensatzManager(connector);
        // The two handlers keep address and hourly rate consistent: leaving the address editor
        // derives the rate, and leaving the rate combo clears an address whose rate no longer
        // matches.
        editorWrapperControlSchätzungAdresse.Edit.Leave += (_, _) => SetStundensatzForAdresse();
        Stundensatz.Leave += (_, _) => SetAdresseForStundensatz();

        CreateAuftragUserdaten();
        CreatePageSelectionDictionary();

        // The tab pages are set up on the first Load only, because the handler removes itself.
        Load += GBAuftrag_Load_InitTabPages;

        checkBoxErledigt.CheckedChanged += checkBoxErledigt_CheckedChanged;

        checkBoxErledigt.ContextMenu = null;
        checkBoxFestpreis.ContextMenu = null;
        // Archiviert is editable only when the BSARCH module is licensed and the user's
        // Archivstatus right is false.
        stammdatenControl.Archiviert.Enabled = VELVORA.GEObüro.Windows.Forms.GEObüroMain.LizenzManager.Module.BSARCH && !VELVORA.GEObüro.Windows.Forms.GEObüroMain.meineRechte.Archivstatus;

        SetLayoutItemVisible(stammdatenControl.layoutControlItemLagerort, VELVORA.GEObüro.Windows.Forms.GEObüroMain.LizenzManager.Module.BSAKTE);

        if (VELVORA.GEObüro.Windows.Forms.GEObüroMain.meineRechte.Keine_Geldbeträge) {
            stammdatenControl.gesperrt_seit.Enabled = false;
        }

        // The estimate list gets this control as its order, and its SummeCreated event is handled
        // here.
        schätzliste.Auftrag = this;
        schätzliste.SummeCreated += schätzliste_SummeCreated;

        // Unlike the other pages, the controlling control is created immediately by reading Value.
        // It is added to its tab with no visible caption.
        controllingControl = createAuftragControllingControl.Value;
        controllingControl.Dock = DockStyle.Fill;
        tabPageControlling.AddItem("", controllingControl).TextVisible = false;

        new Core.Forms.Initializer.LayoutAutoResetInitializer(layoutControl1);
        new Core.Forms.Initializer.LayoutAutoResetInitializer(stammdatenControl.layoutControlGrunddaten);
        new Core.Forms.Initializer.LayoutAutoResetInitializer(dockManager);

        // The ing-mode items are made visible now and again after each settings restore, so a
        // restored layout cannot leave them hidden.
        SetIngModus();
        SetIngModusWhenSettingsRestored();
        ReadOnlyChanged += (_, _) => setReadOnly();
        ParentChanged += GBAuftrag_ParentChanged_SetDefaultSettings;
    }

    /// <summary>
    /// Removing the handler before adding it keeps it subscribed only once, however often this is
    /// called.
    /// </summary>
    private void SetIngModusWhenSettingsRestored() {
        Load -= GBAuftrag_Load_IngModus;
        Load += GBAuftrag_Load_IngModus;
    }

    /// <summary>
    /// While the control is not yet on a form, FindForm returns null and the handler stays attached
    /// for a later Load. Once a form is found, the handler detaches itself and hooks the Restored
    /// event, and that lambda is not removed here. The form must be a FormDetail, or the cast
    /// throws.
    /// </summary>
    private void GBAuftrag_Load_IngModus(object sender, EventArgs e) {
        if (IsDisposing) {
            return;
        }

        var formDetail = (Windows.Forms.FormDetail)FindForm();
        if (formDetail == null) {
            return;
        }

        Load -= GBAuftrag_Load_IngModus;
        formDetail.SettingsController.Restored += (_, _) => SetIngModus();
    }

    /// <summary>
    /// Only ever makes items visible: isVisible is always true, and nothing happens when ingModus
    /// is false.
    /// </summary>
    private void SetIngModus() {
        if (!ingModus) {
            return;
        }

        bool isVisible = true;
        SetLayoutItemVisible(AuftragGemarkung, isVisible);
        SetLayoutItemVisible(stammdatenControl.layoutControlItemBodenwert, isVisible);
        SetLayoutItemVisible(stammdatenControl.layoutControlItemGebäudewert, isVisible);
    }

    /// <summary>
    /// Runs once per instance and sets up the pages in order mode rather than project mode.
    /// </summary>
    private void GBAuftrag_Load_InitTabPages(object sender, EventArgs e) {
        if (IsDisposing) {
            return;
        }

        Load -= GBAuftrag_Load_InitTabPages;

        refreshTabPages(false);
    }

    /// <summary>
    /// Each parent change that ends up on a FormDetail creates another PredefinedStoreSettings for
    /// that form's SettingsController; this handler is not detached here.
    /// </summary>
    private void GBAuftrag_ParentChanged_SetDefaultSettings(object sender, EventArgs e) {
        var settings = (FormDetail)FindForm();
        if (settings == null) {
            return;
        }

        // ReSharper disable once ObjectCreationAsStatement
        new GEObüro.Settings.PredefinedStoreSettings(settings.SettingsController);
    }

    /// <summary>
    /// Built only once because of the null check. Eleven grid-list pages go through
    /// OnGridListPageIsSelected, each with its control type, view-model type, lazy factory and tab
    /// group. Grafik and controlling have their own handlers, and Auftrag, Aufträge and Schätzung
    /// have no entry.
    /// </summary>
    private void CreatePageSelectionDictionary() {
        if (dictPageSelection == null) {
            dictPageSelection = new() {
                { TechnDaten, () => OnGridListPageIsSelected<TechnDatenExplorer, Views.TechnDatenExplorerViewModel>(createTechnDatenExplorer, TechnDaten) },
                { Geograf, () => OnGridListPageIsSelected<GBGEOgrafHistorie, BL.ViewModel.MultiObjektViewModel>(createGEOgrafHistorie, Geograf) },
                { AuftragAuftragsliste, () => OnGridListPageIsSelected<GBAuftragAuftragsliste, BL.ViewModel.MultiObjektViewModel>(createAuftragsliste, AuftragAuftragsliste) },
                { Termin, () => OnGridListPageIsSelected<GBTerminliste, Auftrag.Terminliste.TerminlisteViewModel>(createTerminliste, Termin) },
                { LagerortHistorie, () => OnGridListPageIsSelected<GBLagerortHistorie, BL.ViewModel.MultiObjektViewModel>(createLagerortHistorie, LagerortHistorie) },
                { Bemerkung, () => OnGridListPageIsSelected<GBBemerkung, BL.ViewModel.MultiObjektViewModel>(createBemerkung, Bemerkung) },
                { AuftragGemarkung, () => OnGridListPageIsSelected<GBGemarkungsliste, Gemarkungs.GemarkungsViewModel>(createGemarkung, AuftragGemarkung) },
                { Vorgang, () => OnGridListPageIsSelected<GBVorgangsliste, Vorgangs.VorgangsViewModel>(createVorgangsliste, Vorgang) },
                { Nebenkosten, () => OnGridListPageIsSelected<GBAuftragNebenkosten, BL.ViewModel.MultiObjektViewModel>(createNebenkosten, Nebenkosten) },
                { Tagezeile, () => OnGridListPageIsSelected<GBTagezeile, Auftrag.Tagezeile.TagezeileViewModel>(createTagezeile, Tagezeile) },
                { AuftragAdresse, () => OnGridListPageIsSelected<GBAuftragAdresse, GEObüro.AuftragAdresse.AuftragAdresseViewModel>(createAuftragAdresse, AuftragAdresse) },
                { Grafik, OnWmsTabPageIsSelected },
                { tabPageControlling, OnControllingIsSelected }
            };
        }
    }

    /// <summary>
    /// Empty override that does not call the base implementation.
    /// </summary>
    protected override void CreateContextMenuForSuperUser() {
    }

    /// <summary>
    /// First the address editor's value is written to its binding, so AdressSchätzungId is current.
    /// Then the rate for that address, or the default rate, is looked up. Finally the rate combo
    /// rereads its binding to show the result. With no address the rate is left as it was but is
    /// still reread. Both editors need at least one binding, because index 0 is used.
    /// </summary>
    private void SetStundensatzForAdresse() {
        if (ViewModel.Auftrag != null) {
            ((BindingsCollection)editorWrapperControlSchätzungAdresse.Edit.DataBindings)[0].WriteValue();
            if (ViewModel.Auftrag.AdressSchätzungId != null) {
                ViewModel.Auftrag.StundensatzId = stundensatzManager.GetAdressOrDefaultStundensatzId(ViewModel.Auftrag.AdressSchätzungId.Value);
            }

            ((BindingsCollection)Stundensatz.DataBindings)[0].ReadValue();
        }
    }

    /// <summary>
    /// Example: the address maps to rate 3 and the user picks rate 5, so the address editor is
    /// cleared. If the combo's value is not an int, the as-cast gives null, and that counts as a
    /// mismatch unless the lookup also gives null.
    /// </summary>
    private void SetAdresseForStundensatz() {
        if (ViewModel.Auftrag != null && ViewModel.Auftrag.AdressSchätzungId is { } adressSchätzungId && stundensatzManager.GetAdressOrDefaultStundensatzId(adressSchätzungId) != Stundensatz.SelectedValue as int?) {
            editorWrapperControlSchätzungAdresse.Edit.EditValue = null;
        }
    }

    /// <summary>
    /// BeginUpdate and EndUpdate, the latter in finally, wrap the visibility changes into one
    /// layout pass. SelectedPageChanged is unhooked meanwhile, so hiding pages does not fire page
    /// handlers. In project mode, Aufträge replaces Auftrag, and Geograf, Schätzung, Grafik and
    /// TechnDaten are hidden.
    /// </summary>
    private void refreshTabPages(bool isProjektAnzeige) {
        layoutControl1.BeginUpdate();

        // gehe sicher, dass der selektierte TabPage nicht sich geändert hat. 
        var pageIndex = tab.SelectedTabPageIndex;

        try {
            // ReSharper disable once DelegateSubtraction
            this.tab.SelectedPageChanged -= tab_SelectedIndexChanged;

            if (isProjektAnzeige) {
                // Project mode needs tree.SelectedNode to be set, because its text goes into the
                // navigator caption.
                Navigator.Text = string.Format(VELVORA.GEObüro.ML.ml.ml_string(4674, "<Projekt {0}>"), tree.SelectedNode.Text);
            }

            SetLayoutItemVisible(Aufträge, isProjektAnzeige);
            SetLayoutItemVisible(Auftrag, !isProjektAnzeige);
            // Each page is visible only if the condition passed here holds and the user may open
            // the page under the given right name.
            AddRegisterkarte("Auftrag_Controlling", tabPageControlling, visible: VELVORA.GEObüro.Windows.Forms.GEObüroMain.LizenzManager.Module.BSMMC);
            AddRegisterkarte("Auftrag_Vorgang", Vorgang);
            AddRegisterkarte("Auftrag_GEOgraf", Geograf, visible: !isProjektAnzeige);
            AddRegisterkarte("Auftrag_AuftragGemarkung", AuftragGemarkung);
            AddRegisterkarte("Auftrag_AuftragAdresse", AuftragAdresse);
            AddRegisterkarte("Auftrag_AuftragAuftragsliste", AuftragAuftragsliste);
            // Tagezeile needs the BSTAGE module and the user must not have the
            // Keine_Mitarbeiterstunden restriction.
            AddRegisterkarte("Auftrag_Tagezeile", Tagezeile, visible: !VELVORA.GEObüro.Windows.Forms.GEObüroMain.meineRechte.Keine_Mitarbeiterstunden && VELVORA.GEObüro.Windows.Forms.GEObüroMain.LizenzManager.Module.BSTAGE);
            AddRegisterkarte("Auftrag_Nebenkosten", Nebenkosten);
            AddRegisterkarte("Auftrag_Bemerkung", Bemerkung);
            AddRegisterkarte("Auftrag_Schätzung", Schätzung, visible: !isProjektAnzeige);
            AddRegisterkarte("Auftrag_Grafik", Grafik, visible: !isProjektAnzeige);
            AddRegisterkarte("Auftrag_LagerortHistorie", LagerortHistorie, visible: VELVORA.GEObüro.Windows.Forms.GEObüroMain.LizenzManager.Module.BSAKTE);
            AddRegisterkarte("Auftrag_Termin", Termin, visible: VELVORA.GEObüro.Windows.Forms.GEObüroMain.LizenzManager.Module.BSTERMIN);
            AddRegisterkarte("Auftrag_TechnDaten", TechnDaten, visible: !isProjektAnzeige);

            // Removing each handler before adding it keeps it subscribed once across repeated
            // calls.
            tab.SelectedPageChanging -= Tab_SelectedPageChanging;
            tab.SelectedPageChanging += Tab_SelectedPageChanging;

            this.tab.SelectedPageChanged -= tab_SelectedIndexChanged;
            this.tab.SelectedPageChanged += tab_SelectedIndexChanged;
        } finally {
            layoutControl1.EndUpdate();
        }

        // gehe sicher, dass der selektierte TabPage nicht sich geändert hat sondern den ursprünglichen beibehalten hat. 
        pageIndex = CalcPageIndex(pageIndex);
        // BeginInvoke defers the selection until after the current message, once the layout update
        // has been applied.
        layoutControl1.BeginInvoke(new Action(() => SelectFirstTabPage(pageIndex, isProjektAnzeige)));
    }

    /// <summary>
    /// Clamps the index into 0..Count-1. Example: 5 pages and index 7 give 4, and index -1 gives 0.
    /// With no pages, Min gives -1 and Max raises that to 0.
    /// </summary>
    private int CalcPageIndex(int pageIndex) {
        pageIndex = Math.Min(pageIndex, tab.TabPages.Count - 1);
        pageIndex = Math.Max(pageIndex, 0);
        return pageIndex;
    }

    /// <summary>
    /// Only for index 0 is the page chosen explicitly: Aufträge in project mode, Auftrag otherwise.
    /// Any other index keeps the current selection.
    /// </summary>
    private void SelectFirstTabPage(int pageIndex, bool isProjektAnzeige) {
        if (pageIndex == 0) {
            tab.SelectedTabPage = isProjektAnzeige ? Aufträge : Auftrag;
        }
    }

    /// <summary>
    /// Declares the shell32 function that reads file names from a drag-and-drop handle.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("shell32.dll", EntryPoint = "DragQueryFile")]
    private static extern uint DragQueryFile(IntPtr hDrop, uint iFile, out StringBuilder lpszFile, uint cch);

    /// <summary>
    /// The caller's condition is ANDed with the Aufrufen right for rechteName. Example: visible
    /// true but the right denied means the page is hidden.
    /// </summary>
    private void AddRegisterkarte(string rechteName, LayoutControlGroup group, bool visible = true) {
        visible = visible && VELVORA.GEObüro.Windows.Forms.GEObüroMain.getZugriffsRecht(rechteName, true).Aufrufen.Erlaubt;
        SetLayoutItemVisible(group, visible);
    }

    /// <summary>
    /// Pages are matched by their caption text, and only the first match is selected. If its first
    /// control is a GBBasisListe and newDate is given, the Datum column's default is set from the
    /// current row's table, and AddNew then creates a row that takes that date. The default stays
    /// on the column afterwards. Without a current DataRowView, AddNew still runs, just without the
    /// date default.
    /// </summary>
    public void SetSelectedTab(string page, object newDate) {
        foreach (LayoutGroup item in tab.TabPages) {
            if (item.Text == page) {
                tab.SelectedTabPage = item;

                if (FirstControlFrom(item) is GBBasisListe liste && newDate != null) {
                    CurrencyManager cm = liste.DataGrid.CurrencyManager;

                    if (cm.Current is DataRowView drv) {
                        drv.DataView.Table.Columns["Datum"].DefaultValue = newDate;
                    }

                    cm.AddNew();
                }

                break;
            }
        }
    }

    /// <summary>
    /// Builds a WHERE fragment for GBAdresse that matches addresses linked through the orders'
    /// Gemarkungen and addresses linked to the orders directly. Several IDs go into the list as
    /// given. A single ID is expanded to the CSV from GBSuche plus its main order, when there is
    /// one. An empty array throws IndexOutOfRangeException at auftragsIDs[0].
    /// </summary>
    public static string AuftragsAdressenFilter(int[] auftragsIDs) {
        string stringAuftragsIDs;
        if (auftragsIDs.Length > 1) {
            stringAuftragsIDs = Data.IdConverter.ConvertToCsv(auftragsIDs);
        } else {
            // !!! auftragsIDs muss >= count 1 sein
            stringAuftragsIDs = GetAbschnittsIdsAndHauptAuftragIdAsCsv(auftragsIDs[0]);
        }

        // The same ID list fills both {0} placeholders and is inserted as text, not as a query
        // parameter.
        string sql = string.Format(@"
GBAdresse.ID IN (
	SELECT GBLinkGemarkungAdresse.#Adresse
	FROM GBAuftragGemarkung
	JOIN GBLinkGemarkungAdresse ON GBAuftragGemarkung.#Gemarkung=GBLinkGemarkungAdresse.#Gemarkung
	WHERE GBAuftragGemarkung.#Auftrag IN ({0})

	UNION

	SELECT #Adresse
	FROM GBAuftragAdresse
	WHERE GBAuftragAdresse.#Auftrag IN ({0})
)", stringAuftragsIDs);

        return sql;
    }

    /// <summary>
    /// Appends the main order's ID only when GetHauptauftragFrom returns one.
    /// </summary>
    private static string GetAbschnittsIdsAndHauptAuftragIdAsCsv(int auftragId) {
        var sublist = GBSuche.GetAuftragIdAndAbschnittIDsAsCsv(auftragId);
        var hauptAuftragId = GetHauptauftragFrom(auftragId);
        if (hauptAuftragId != null) {
            sublist += "," + hauptAuftragId;
        }

        return sublist;
    }

    /// <summary>
    /// The Abschnitt IS NOT NULL condition means only a section row can supply a main order; for
    /// any other order the WHERE clause excludes the row.
    /// </summary>
    private static int? GetHauptauftragFrom(int auftragId) {
        var sql = $@"
SELECT #Auftrag#Hauptauftrag
FROM GBAuftrag
WHERE ID = {auftragId} AND Abschnitt IS NOT NULL";

        var hauptAuftragId = VELVORA.GEObüro.Data.OleDb.GBDB.Instance.ExecuteScalar<int?>(sql);
        return hauptAuftragId;
    }

    /// <summary>
    /// Uses the base text when there is no data set or the first row has no Abschnitt, and the
    /// section-specific text otherwise. A non-null ds needs at least one row in its first table.
    /// </summary>
    protected override string GetLöschenMessage() {
        if (ds == null || ds.Tables[0].Rows[0].IsNull("Abschnitt")) {
            return base.GetLöschenMessage();
        }

        return VELVORA.GEObüro.ML.ml.ml_string(2156, "Abschnitt wirklich löschen ?");
    }

    protected override string getDeleteMessage() => $"AuftragID {löschId} wurde gelöscht";

    /// <summary>
    /// Set at the start of Dispose(true); the Load handlers check it and do nothing on a control
    /// that is being torn down.
    /// </summary>
    protected bool IsDisposing { get; private set; }

    /// <summary>
    /// Disposal order: the flag, then the Autofac container, then components, then the first
    /// control of each tab page that has items (including lazily created children and the
    /// controlling control), then both keyboard navigators, and finally the base class.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing) {
            IsDisposing = true;
            if (context != null) {
                context.Dispose();
                context = null;
            }

            if (components != null) {
                components.Dispose();
            }

            foreach (LayoutGroup group in tab.TabPages) {
                if (group.Items.Count > 0) {
                    var control = FirstControlFrom(group);
                    control?.Dispose();
                }
            }

            dockPanelKeyboardNavigator.Dispose();
            dockPanelKeyboardNavigatorGrunddaten.Dispose();
        }

        base.Dispose(disposing);
    }
}
