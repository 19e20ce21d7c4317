/*
 * Builds the application's main MDI window and wires its menus, tabbed documents,
 * licence-dependent features and background monitors. The static constructor sets shared defaults
 * once per process. Outside design mode, it also applies the culture and creates a user-id policy
 * that calls RefreshRechte. The instance constructor stores the injected services and calls
 * InitializeComponent. It then connects bar items, filters, floating handlers, quick start, the
 * barcode scanner and reminder monitors. Work that needs a live window is moved into Load and
 * Shown handlers. The later helpers load the logo, build the title, track whether documents float,
 * start external tools and open the feedback view.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using VELVORA.Core;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Components;
using DevExpress.Utils;
using DevExpress.Utils.Mdi;
using System.Runtime.CompilerServices;
using VELVORA.Core.Forms.Views;
using VELVORA.Core.Forms.Settings;
using DevExpress.XtraBars.Docking2010.Views;
using VELVORA.Core.Data;
using System.Reflection;
using DevExpress.XtraBars.Docking;
using DevExpress.Utils.Drawing;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using System.ComponentModel;
using System.Security.Principal;
using DevExpress.XtraScheduler;
using DevExpress.XtraBars.Localization;
using DevExpress.XtraSpellChecker;
using DevExpress.XtraRichEdit;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.IO;
using Firma = VELVORA.GEObüro.Windows.Forms.Firma;
using VELVORA.GEObüro.Rechtegruppe.Data;
using static VELVORA.GEObüro.Parameter;
using System.Data.OleDb;
using VELVORA.GEObüro.Lizenzen;
using Autofac;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Controls;
using VELVORA.GEObüro.Phone;
using BarItem = DevExpress.XtraBars.BarItem;
using VELVORA.GEObüro.BL.Controller;
using VELVORA.GEObüro.Lizenzen.Views;
using VELVORA.GEObüro.BL.Drucken;
using VELVORA.Core.Contracts.Data;
using System.Windows.Input;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Initializer;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using VELVORA.Core.Commands;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.DAL.Tagebuch;
using VELVORA.GEObüro.Erinnerungen;
using VELVORA.GEObüro.Erinnerungen.Initializers;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Windows.Forms.Components;

namespace VELVORA.GEObüro.Windows.Forms
{
    public partial class GEObüroMain : GEObüroIconForm, IExecutor, IExecutable, IFirmaSelection, IApplicationUIController, ISettingsUI
    {
        #region Felder & Eigenschaften
        /// <summary>
        /// The initializer and DefaultValue(true) agree, so the designer only serializes this
        /// property when it is set to false.
        /// </summary>
        [DefaultValue(true)]
        public bool MonitoreAktiv { get; set; } = true;
        /// <summary>
        /// Static, so every instance reads the same settings object; it starts as null, and readers
        /// must cope with that.
        /// </summary>
        public static GEObüroEinstellungen GBEinstellungenStatic {get; set; } = null;
        private SharedDictionaryStorage sharedDictionaryStorage = new SharedDictionaryStorage();
        private string lastVersion = "";
        private Stack prevstack = new Stack();
        private Stack nextstack = new Stack();
        private static Rechtekonfiguration _meineRechte = null;
        private ArrayList moduleList = new ArrayList();
        /// <summary>
        /// Captures the thread that runs the field initializers, which is the thread constructing
        /// the form.
        /// </summary>
        public Thread gbformThread = Thread.CurrentThread;
        private Hashtable sysIconHashTable = new Hashtable();
        /// <summary>
        /// Static, so the list persists across all instances for the life of the process.
        /// </summary>
        private static List<string> warnedRechte = new List<string>();
        /// <summary>
        /// Reads GBForm.UserID while the field initializers run, before the constructor body, so
        /// the user id must already be set when the form is created.
        /// </summary>
        private BookmarkQuery bookmarkQuery = new BookmarkQuery(GBForm.UserID);
        /// <summary>
        /// Lazy, so no repository or database access happens until Value is first read.
        /// </summary>
        private Lazy<BenutzerRepository> benutzerRepository =
            new Lazy<BenutzerRepository>(() => new BenutzerRepository(GBDB.Instance));
        private static LizenzManager lizenzManager = null;

        public TapiManager tapiManager = new TapiManager();
        private readonly List<string> entryIDs = new List<string>();

        private XtraSerializationHelper barManagerSerializationHelper = new XtraSerializationHelper();
        private static HistoryManager history = new HistoryManager();
        private string settingsVersion = "1";
        private BlockingCollection<int> dokumentMonitorBlocking = new BlockingCollection<int>();

        #endregion

        #region Initialisierung des EInzelinstanz-Objekts
        /// <summary>
        /// Runs once, before the type is first used. The plain defaults come first so they are set
        /// even in the designer. The design-mode check then stops before the culture and the
        /// database-backed policy are touched.
        /// </summary>
        static GEObüroMain()
        {
            GBGreenColor = Color.FromArgb(0, 165, 145);
            noValidLizenz = null;
            Logger = NLog.LogManager.GetCurrentClassLogger();
            DokumentenMonitorMillisecondsInterval = DefaultDokumentenMonitorMillisecondsInterval;
            databaseSizeInM = null;

            if (Designer.DesignMode) return;

            ml.ml_UseCulture(GBForm.GEObüroParameter.Culture);
            // The policy object is not kept in a field; it receives the parameters, a factory that
            // builds a connector over GBDB.Instance, and RefreshRechte as its callback.
            new UserIdPolicy(GBForm.GEObüroParameter, () => new Core.Data.DbConnectorAdapter(GBDB.Instance), RefreshRechte);
        }



        #endregion

        #region Konstruktor & Änderungsdatei


        /// <summary>
        /// Dependencies come from the Autofac scope; the print controller and process message
        /// manager are Lazy, so they are only built when first used.
        /// </summary>
        public GEObüroMain(
            ILifetimeScope lifetimeScope,
            Lazy<DruckController> druckController,
            Lazy<IProcessMessageManager> processMessageManagerFactory,
            BenutzerLizenzManager benutzerLizenzManager
        ) : base("GEObüro")
        {

            // Resets both static flags shared by all row view models; SystemStart later sets
            // SystemStarted to true.
            BaseDataRowViewModel.SystemFinished = false;
            BaseDataRowViewModel.SystemStarted = false;
            this.forceReadSettingsWhileCreateHandle = true;
            this.setFormSettingsAtReadTime = false;
            this.processMessageManagerFactory = processMessageManagerFactory;
            this.druckControllerInstance = druckController;

            // Autofac-Liefern von HistoryManager fuehrte zu infinite-loop, weil baseProcessor Controller auf das GEObüroMain instanziert... Stattdessen Property.

            IoC = lifetimeScope;
            // IoC must be assigned before this line, because the splash screen is resolved from
            // it.
            IoC.Resolve<ISplashScreen>().SetText("Starte GEObüro");

            History = null;
            WaitView.ParentForm = null;
            if (!DesignTime)
            {
                bookmarkRepository = new Lazy<BookmarkRepository>(() => new BookmarkRepository(GBDB.Instance, bookmarkQuery));

                DockPanel.OptimizeBoundsCalculation = true;

                // formManagement wird benutzt und muß korrekt gesetzt sein
                gbform = this;

                DialogResult = DialogResult.OK;
                kostenordnungsManager = new KostenordnungsManager();
                // The handler removes itself when it runs, so the system menu is appended once.
                this.Load += GEObüroMain_Load_AppendUserSettingsMenu;
                if (!DatabaseSizeInM.HasValue)
                {
                    // Nur einmalig beim Start die Datenbankgröße erfassen.
                    this.Shown += GEObüroMain_OnShown_LogDatabaseSize;
                }
            }

            // Creates the designer controls; everything below depends on barManager1, tabbedView1
            // and the bar items existing.
            InitializeComponent();

            if (DesignTime) return;

            // Passes method groups, so the settings item asks this form each time whether a given
            // form floats.
            FormSettingsItem.IsFloating = IsFloatMdiForm;
            FormSettingsItem.FloatForm = FloatMdiForm;

            // Always subscribed, unlike the registration on the next line, which depends on a
            // setting.
            PreventLoadingWhileFloating();
            RegisterDürfenEigeneFensterSein();

            InitBarManager();
            InitAlertControl();
            BarItemsRegisterForControlValidation();

            // Hilfe / Online-Service nur an Kunden anzeigen
            if (String.IsNullOrEmpty(new UpdateCheckIni(LizenzManager).InfoURL))
            {
                // A null or empty InfoURL disables the start page button through the module
                // extender.
                modulExtender.SetLizenzOnce(barButtonItemStartseite, LizenzControllerExtender.Modul.Disabled);
            }

            barManager1.OptionsLayout.AllowSerializeBarSubItemChildren = true;
            // None of these helper objects is stored; each receives the control it works on.
            new BarManagerSymbolleistenFixierenInitializer(this.barManager1, new[] { barBookmarks.BarName });
            new DocumentActivationMonitor(this.documentManager1);
            new Lizenzbestimmungen(lizenzManager);
            barButtonItemFeedback.ItemClick += this.BarButtonItemFeedback_ItemClick;

            // Sets the initial check state from the combobox's static flag before the two-way
            // synchronization below is attached.
            barCheckItemArchivAktiv.Checked = AuftragFilterCombobox.ShowAlleAufträge;

            // Suchfenster-Synchronisation
            barCheckItemArchivAktiv.ItemClick += (_, __) =>
            {
                AuftragFilterCombobox.ShowAlleAufträge = barCheckItemArchivAktiv.Checked;
            };
            barCheckItemArchivAktiv.ItemClick += (_, __) =>
            {
                FilterModel.ReloadHash = barCheckItemArchivAktiv.Checked;
            };
            AuftragFilterCombobox.SelectedIndexChanged += (_, __) =>
            {
                barCheckItemArchivAktiv.Checked = AuftragFilterCombobox.ShowAlleAufträge;
            };

            InitInterProcessCommunication();

            SkinMenuInitializer.ActivateSkin("WXI");

            this.documentManager1.ToolTipController = this.toolTipController1;
            this.documentManager1.ToolTipController.GetActiveObjectInfo += ToolTipController_GetActiveObjectInfo_TooltipForFormTab;
            // Removes the tooltip handler on dispose, but only if the controller is still set.
            this.Disposed += (_, __) =>
            {
                if (this.documentManager1.ToolTipController != null)
                {
                    this.documentManager1.ToolTipController.GetActiveObjectInfo -= ToolTipController_GetActiveObjectInfo_TooltipForFormTab;
                }
            };

            barSubItemPlanung.Visibility = BarItemVisibility.Always;



            #region kopiert von Bearbeiten-Menü
            {
                int n = 0;
                // Names each bar manager category after a top-level BarSubItem in bar2, in order,
                // with the ampersand accelerator removed, so "&Datei" becomes "Datei". Categories
                // must have at least as many entries as there are BarSubItem links, otherwise the
                // indexer throws.
                for (int i = 0; i < this.bar2.LinksPersistInfo.Count; i++)
                {
                    if (this.bar2.LinksPersistInfo[i].Item is BarSubItem mainMenuItem)
                    {
                        string caption = mainMenuItem.Caption.Replace("&", "");
                        barManager1.Categories[n].Name = caption;
                        n++;
                    }
                }
                // Then the last category is renamed "Sonstiges". Example: with 3 sub-menus and 4
                // categories, categories 0 to 2 get the menu captions and category 3 becomes
                // "Sonstiges".
                barManager1.Categories[barManager1.Categories.Count - 1].Name = "Sonstiges";
            }



            #endregion

            // Only user id 0 keeps the database export and import, ZIP document import and
            // Gemarkung items; all other users have them hidden.
            if (GBForm.UserID != 0)
            {
                barButtonItemDBExport.Visibility = BarItemVisibility.Never;
                barButtonItemDBImport.Visibility = BarItemVisibility.Never;
                barButtonItemImportZipDokumente.Visibility = BarItemVisibility.Never;
                barButtonItemGemarkungsExport.Visibility = BarItemVisibility.Never;
                barButtonItemGemarkungen.Visibility = BarItemVisibility.Never;
            }

            Core.Forms.Behaviors.ColorizeBarButtons.SelectionBackColor = Contracts.Constants.GEObüroColor;

            modulExtender.Process(lizenzManager);

            this.barItemExtender.Init();

            SubscribeToNoLizenzValid();

            // Booking signature verification is switched on only when the BSDOKU module is
            // licensed.
            VELVORA.GEObüro.DAL.BuchungSigner.AllowVerification = LizenzManager.Module.BSDOKU;

            AuftragFilterCombobox.Requery();

            var p = FirmaFilterCombobox;

            this.Text = SetFensterTitel();

            // The caption acts as a format string; the user name appears only where the caption
            // contains a {0} placeholder.
            barButtonItemBenutzer.Caption = string.Format(barButtonItemBenutzer.Caption, UserName);

            new TabbedViewInitializer(this.tabbedView1);

            // Telephony is initialised only in the standard start mode (not for diary entry), and
            // only after the window has been shown.
            if (StartModus == StartModi.Standard)
            {
                Shown += GEObüroMain_InitTapi_Shown;
            }

            var paintStyles = new List<IBarItemPaintStyle>();
            paintStyles.Add(new BarEditItemPaintStyle());
            paintStyles.Add(new BarSubItemPaintStyle());
            paintStyles.Add(new BarContentPaintStyle());

            barItemlargeIconsChanger = new BarItemLargeIconsChanger(barManager1);
            // When the large-icon option changes, the flag is stored, the bookmark toolbar is
            // rebuilt if it exists, and open detail forms adjust their menu icons.
            barItemlargeIconsChanger.LargeIconsChanged += delegate(object sender, DevExpress.XtraEditors.Filtering.CheckedChangedEventArgs e)
            {
                largeBarIcons = e.IsChecked;
                bookmarkToolBarInitializer?.Init();
                SetMenuIconSizeInChildForms();
            };

            this.ToggleMenuItemLizenzbestimmungen();

            new LizenzFileDragDrop(this);

            // IsUserFloatingDocument is true only between BeginFloating and Floating, marking a
            // float the user started by dragging a tab.
            this.tabbedView1.BeginFloating += (_, __) =>
            {
                IsUserFloatingDocument = true;
            };
            this.tabbedView1.Floating += (_, __) =>
            {
                IsUserFloatingDocument = false;
            };

            MdiClientSubclasser.GetMdiClient(this).DragOver += mdiClient_DragOver;

            userCommunicator = CoreFactory.CreateUserCommunicatorLazy(this);

            HookUpOnFirmaId();

            // One company selection object serves the quick start condition and is disposed
            // together with the form.
            var firmaSelection = new Firma(null);

            this.Disposed += (_, __) => firmaSelection.Dispose();

            // The quick start item gets glyph lookups by name and item, a way to open MDI forms by
            // name and id, and a condition tied to the company selection; OpenAuskunftWithInput
            // lets entered text go to an Auskunft search.
            var schnellStart = new BarEditItemSchnellstartInitializer(barManager1, barEditItemSchnellStart
                , GBDB.Instance, name => GetGlyphByName(name), item => GetGlyphByItem(item)
                , (name, id) => this.ShowMdiForm(name, id), new SchnellStartCondition(firmaSelection)
                , OpenAuskunftWithInput);

            barManager1.Items.CollectionChanged += OnEnableMonitoring;

            // F11 triggers the barcode reader; scanned text goes into the quick start field
            // through PasteText, and the reader's settings are stored per user under a fixed name
            // and id.
            new BarCodeScannerByKey(this, barManager1, Keys.F11, text => schnellStart.PasteText(text),
                new FormSettingsInitializer("Barcode Leser", "000252D8-4815-4238-858A-0DC35965B012", GBDB.Instance, GBForm.UserID));

            new SharedDictionaryStorageInitializer(this.sharedDictionaryStorage, new FuncServiceCreator<IUserCommunicator>(() => CoreFactory.CreateUserCommunicator(this)));

            AddButtonEvents();

            // Shown handlers run in subscription order, so these come after the database-size and
            // telephony handlers when those were added above.
            this.Shown += (_, __) =>
            {
                SetTaskbarItems();
            };

            this.Shown += (_, __) =>
            {
                AcceptAllOpenDocuments();
            };

            this.Shown += (_, __) =>
            {
                GBEinstellungen.DokumentAblageZiel = GBEinstellungen.DokumentAblageZiel; // Wegen vb.net Kompatibilität
            };

            this.Shown += (_, __) =>
            {
                // IAuftragFilter is resolved only once the window is shown, and its filter changes
                // then reload the order entry in the navigator.
                IoC.Resolve<IAuftragFilter>().AuftragFilterChanged += GEObüroMain_AuftragFilterChanged_ReloadAuftragsCombobox;
            };

            // One connector is shared by the three repositories used for reminders.
            var connector = new DbConnectorAdapter(VELVORA.GEObüro.Data.OleDb.GBDB.Instance);
            var erinnerungenRepository = new DAL.ErinnerungenRepository(GBForm.GEObüroParameter.UserID, connector);
            var searchQueryRepository = new SuchAbfragenRepository(connector);
            var mitarbeiterRepository = new MitarbeiterRepository(connector, new VELVORA.GEObüro.Data.AdressDataManager());

            // Created only for user-based licences; the monitor checks IsDisposed through the
            // lambda and builds a user communicator on demand.
            if (LizenzManager.IsBenutzerLizenz)
            {
                benutzerLizenzMonitor = new BenutzerLizenzMonitor(benutzerLizenzManager, () => this.IsDisposed, GBForm.GEObüroParameter, ()
                    => CoreFactory.CreateUserCommunicator(this));
            }

            // The monitor gets a disposed check, the repositories, a function that reloads saved
            // queries from the database on each call and one listing queries already open. Its
            // open callback uses BeginInvoke, which queues ShowErinnerung on the thread that owns
            // the form's handle, so the callback can be raised from any thread.
            erinnerungenMonitor = new ErinnerungenMonitor(() => IsDisposed, erinnerungenRepository, searchQueryRepository, mitarbeiterRepository,
                () => SuchabfragenContainer.GetSuchAbfragenContainerFromDatabase().GespeicherteAbfragen.Cast<SuchAbfrage>().ToList(),
                () => GetAbfragenForOpenedErinnerungen(), abfrage =>
                {
                    Action action = () => ShowErinnerung(abfrage, false);
                    this.BeginInvoke(action);
                }, GBForm.GEObüroParameter, () => GBEinstellungen.IsAutoOpenPrefixErinnerungenActive);

            // The popup menu and the badge share this one monitor, so both show the same active
            // reminders.
            new ErinnerungenMitDatenBarSubItemInitializer(popupMenuAktiveErinnerung, name => ShowErinnerung(name, false), erinnerungenMonitor, this,
                barButtonItemErinnerungen);
            new ErinnerungenMitDatenBadgeInitializer(barItemAktiveErinnerungen, adornerUIManager1, erinnerungenMonitor,
                Contracts.Constants.GEObüroColor, this);

            if (LizenzManager.Module.BSTERMIN)
            {
                barSubItemPlanung.Visibility = BarItemVisibility.Always;
            }

            InitKostatWeb();
            InitHilfeAssistent();

            SetLogo();
        }

        /// <summary>
        /// Only children that are FormDetail adjust their menu icon size; other child forms are
        /// skipped.
        /// </summary>
        private void SetMenuIconSizeInChildForms()
        {
            foreach (var form in GetAllChildForms())
            {
                if (form is FormDetail formDetail)
                {
                    formDetail.SetMenuIconSize();
                }
            }
        }

        /// <summary>
        /// Logo.png in the data directory wins over Logo.jpg. If neither file exists, EditValue is
        /// not changed, and the item is hidden whenever it is still null.
        /// </summary>
        private void SetLogo()
        {
            string datenPfad = DataDirectory.GetDataPath();
            string pngFile = Path.Combine(datenPfad, @"Logo.png");
            string jpgFile = Path.Combine(datenPfad, @"Logo.jpg");

            if (File.Exists(pngFile))
            {
                barEditItemLogo.EditValue = Image.FromFile(pngFile);
            }
            else if (File.Exists(jpgFile))
            {
                barEditItemLogo.EditValue = Image.FromFile(jpgFile);
            }

            barEditItemLogo.Visibility = barEditItemLogo.EditValue == null ? BarItemVisibility.Never : BarItemVisibility.Always;
        }

        #endregion

        private void GEObüroMain_AuftragFilterChanged_ReloadAuftragsCombobox()
        {
            // Reloads the navigator entry registered under this key so the order list reflects the
            // new filter.
            NavigatorControlCreator.Reload("GBAuftrag#Projekt");
        }

        /// <summary>
        /// Opens or reuses the Auskunft detail form, then sets the search terms before running the
        /// load command. If the form or its control is not a GBAuskunft, nothing happens.
        /// </summary>
        private void OpenAuskunftWithInput(string inputText)
        {
            var auskunftForm = this.FindOrOpenFormDetail("Auskunft", false);
            var auskunftControl = auskunftForm?.ObjektControl as GBAuskunft;
            if (auskunftControl != null)
            {
                auskunftControl.ViewModel.Suchbegriffe = inputText;
                Command.Execute(auskunftControl.ViewModel.LoadCommand);
            }
        }

        private void InitHilfeAssistent()
        {
            // The assistant is expected in an "Assistent" folder under the application base
            // directory. The button is enabled only if the file exists, and the path is fixed when
            // this runs.
            string appName = "Assistent.exe";
            string expectedPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Assistent", appName);
            bool assistentExists = File.Exists(expectedPath);
            barButtonItemHilfeAssistent.Enabled = assistentExists;

            barButtonItemHilfeAssistent.ItemClick += (_, __) =>
            {
                Process.Start(expectedPath);
            };
        }

        private void InitKostatWeb()
        {
            // The address is read at click time, so a changed setting takes effect without
            // restarting; a blank or whitespace setting falls back to the built-in default
            // address.
            barButtonItemKostatWeb.Enabled = GBEinstellungen.IsKoStatWebAktiv();
            barButtonItemKostatWeb.ItemClick += (_, __) =>
            {
                string koStatUrl = GBEinstellungen.KoStatUrl;
                if (string.IsNullOrWhiteSpace(koStatUrl))
                {
                    koStatUrl = "https://www.vendor.example";
                }
                Process.Start(koStatUrl);
            };

            // The hotline button is hidden when HotlineCall reports that it is not available.
            if (!HotlineCall.Exists())
            {
                barButtonItemHotline.Visibility = BarItemVisibility.Never;
            }
        }

        private void GEObüroMain_Load_AppendUserSettingsMenu(object sender, EventArgs e)
        {
            // Unsubscribes first, so the menu is appended once even if Load is raised again.
            this.Load -= GEObüroMain_Load_AppendUserSettingsMenu;
            AppendSystemMenu();
        }

        private List<string> GetAbfragenForOpenedErinnerungen()
        {
            // Returns the string Tags of open FormAbfragen children; the reminder monitor uses
            // this list to tell which queries are already open.
            return this.GetAllChildForms(child => child is FormAbfragen && child.Tag is string)
                .Select(form => form.Tag).Cast<string>().ToList();
        }

        #region Key-Handler
        private void SystemStart()
        {
            // Marks the system as started for every row view model; the constructor reset this
            // flag to false.
            BaseDataRowViewModel.SystemStarted = true;
        }
        #endregion

        #region RibbonControl
        public bool? IsFloatMdiForm(Form form)
        {
            // Both lookups return null when tabbedView1 or its collections are null. Floating is
            // checked first, so a form found in both lists counts as floating. A form found in
            // neither list, or with no view, gives null.
            bool? isDocument = this.tabbedView1?.Documents?.Any(d => d.Form == form);
            bool? isFloating = this.tabbedView1?.FloatDocuments?.Any(f => f.Form == form);

            if (isFloating == true) return true;
            if (isDocument == true) return false;

            return null;
        }

        private void PreventLoadingWhileFloating()
        {
            // Docking is routed to the same handlers as floating, so a FormDetail gets
            // BeginFloating and EndFloating calls around both kinds of move.
            this.tabbedView1.BeginFloating += TabbedView1_BeginFloating_NotifyFormDetailForPreventLoading;
            this.tabbedView1.BeginDocking += TabbedView1_BeginFloating_NotifyFormDetailForPreventLoading;
            this.tabbedView1.EndFloating += TabbedView1_EndFloating_NotifyFormDetailForPreventLoading;
            this.tabbedView1.EndDocking += TabbedView1_EndFloating_NotifyFormDetailForPreventLoading;


            void TabbedView1_EndFloating_NotifyFormDetailForPreventLoading(object sender, DevExpress.XtraBars.Docking2010.Views.DocumentEventArgs e)
            {
                (e.Document.Form as FormDetail)?.EndFloating();
            }

            void TabbedView1_BeginFloating_NotifyFormDetailForPreventLoading(object sender, DevExpress.XtraBars.Docking2010.Views.DocumentCancelEventArgs e)
            {
                (e.Document.Form as FormDetail)?.BeginFloating();
            }
        }

        private void RegisterDürfenEigeneFensterSein()
        {
            // Read once at construction, so changing ActiveMdiFloating later does not add or
            // remove these handlers.
            if (!GBEinstellungen.ActiveMdiFloating)
            {
                return;
            }
            tabbedView1.EndFloating += this.TabbedView1_EndFloating;
            tabbedView1.EndDocking += this.TabbedView1_EndDocking;
        }

        private void TabbedView1_EndDocking(object sender, DevExpress.XtraBars.Docking2010.Views.DocumentEventArgs e)
        {
            var formDetail = e.Document.Form as FormDetail;
            // False marks the form as docked again, and the tab icon is refreshed after the move.
            InitForFloat(formDetail, false);
            RefreshTabbedIcon(formDetail);
        }

        private void TabbedView1_EndFloating(object sender, DevExpress.XtraBars.Docking2010.Views.DocumentEventArgs e)
        {
            // Forms that are not FormDetail are ignored.
            if (!(e.Document.Form is FormDetail document))
            {
                return;
            }

            InitForFloat(document, true);
        }
        #endregion

        /// <summary>
        /// Runs the measurement on a thread pool thread so the window stays responsive. The size is
        /// skipped while the data protection service reports STARTED. The cast truncates, so 123.9
        /// MB is stored as 123. Once a value is stored, later instances skip subscribing this
        /// handler.
        /// </summary>
        private async void GEObüroMain_OnShown_LogDatabaseSize(object sender, EventArgs e)
        {
            await Task.Run(() =>
            {
                if (!(DataProtectionEngine.GetDataProtectionServiceState().serviceStatus == DataProtectionServiceState.ServiceStatus.STARTED))
                {
                    double dbSize = GetDatabaseSizeInMegabytes();

                    DatabaseSizeInM = (int)dbSize;
                    // Gt() may return null, in which case nothing is logged.
                    Logger.Gt()?.InfoFormat("Größe der Datenbank: {0} M", DatabaseSizeInM);
                }
            });
        }


        private string SetFensterTitel()
        {
            // Example: product "GEObüro", VersionShort "12.3" and BueroName "Muster" give "GEObüro
            // 12.3 - Muster". A detected VELVORA licence adds the short office name.
            var title = Application.ProductName + " " + GBForm.GEObüroParameter.VersionShort + " - " + LizenzManager.BueroName;

            if (VelvoraLizenzAnalyser.IsVelvoraLizenzIn(LizenzManager))
            {
                title += " ### VELVORA Lizenz erkannt: " + LizenzManager.BueroKurzname;
            }
            return title;
        }

        private void OpenFeedbackDialog()
        {
            // Does nothing when the feedback button is disabled.
            if (!barButtonItemFeedback.Enabled)
            {
                return;
            }
            var feedbackController = IoC.Resolve<FeedbackController>();
            if (feedbackController.CanShowFeedbackToUser())
            {
                // Goes through PerformClick via BeginInvoke, so the dialog opens through the
                // normal click handler after the current message finishes.
                BeginInvoke(new Action(() => { this.barButtonItemFeedback.PerformClick(); }));
            }
        }

        private void BarButtonItemFeedback_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The feedback view is resolved by name on each click. OperationCanceledException
                // is swallowed so cancelling the view counts as a normal exit, while any other
                // exception still propagates.
                var feedbackView = IoC.ResolveNamed<IView>("Feedback");
                feedbackView.Show();
            }
            catch (OperationCanceledException)
            {

            }
        }
    }
}
