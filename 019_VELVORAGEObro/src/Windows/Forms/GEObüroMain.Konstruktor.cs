/*
 * Builds and wires the application's main MDI window. The constructor takes its services from the
 * Autofac scope and sets up the DevExpress bar manager, the tabbed MDI manager, licence-dependent
 * menu items, the background image and the reminder monitor. It pushes later work onto the Load
 * and Shown events. Setup that needs the database or the licence runs only outside design time,
 * but the designer components, drag-and-drop, quick start, barcode reader and reminders are set up
 * in both cases. Order matters: designer fields exist only after InitializeComponent, and the
 * reminder initializers need erinnerungenMonitor to be created first. The helper methods supply
 * glyph lookup, alert buttons, external-program menu links and the quick-access window toggle.
 */
#region Using directives

using Autofac;
using Autofac.Core;
using DevExpress.Utils.Mdi;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Items;
using DevExpress.XtraBars.Ribbon;
using VELVORA.Core;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data.NetConnection.AppServer;
using VELVORA.Core.Data.NetConnection.Extensions;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Settings;
using VELVORA.Core.Forms.Views;
using VELVORA.Core.IO;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.Controller;
using VELVORA.GEObüro.BL.Drucken;
using VELVORA.GEObüro.BL.Internals.Common.Sql;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Apps.SIGN;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.IO.IServiceCreator;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.DAL.Tagebuch;
using VELVORA.GEObüro.Erinnerungen;
using VELVORA.GEObüro.Erinnerungen.Initializers;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Lizenzen.Vendors;
using VELVORA.GEObüro.Lizenzen.Views;
using VELVORA.GEObüro.Lizenzen.Views.ValidateForm;
using VELVORA.GEObüro.Log;
using VELVORA.GEObüro.Phone;
using VELVORA.GEObüro.ServiceProvider;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Windows.Forms.Initializer;
using NLog;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Management;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using static VELVORA.GEObüro.Contracts.PreferencesHelper;

#endregion Using directives

namespace VELVORA.GEObüro.Windows.Forms
{
    /// <summary>
    /// Zusammefassende Beschreibung für GEObüroMain.
    /// </summary>
    public partial class GEObüroMain : GEObüroIconForm, IExecutor, IExecutable, IFirmaSelection, IApplicationUIController, ISettingsUI
    {
        #region fields

        #region fields sharedDictionaryStorage

        /// <summary>
        /// Spell-checker dictionary storage shared across editors; the constructor fills it through
        /// SharedDictionaryStorageInitializer.
        /// </summary>
        private DevExpress.XtraSpellChecker.SharedDictionaryStorage sharedDictionaryStorage = new();

        #endregion fields sharedDictionaryStorage

        private string lastVersion = "";

        private System.Collections.Stack prevstack = new();
        private System.Collections.Stack nextstack = new();
        private ArrayList moduleList = new();

        #region fields readonly

        /// <summary>
        /// Field initializers run on the constructing thread, so this holds the thread that created
        /// the form.
        /// </summary>
        public Thread gbformThread = Thread.CurrentThread;
        private Hashtable sysIconHashTable = new();

        #endregion fields readonly

        public TapiManager tapiManager = new();
        private XtraSerializationHelper barManagerSerializationHelper = new();

        #region fields async

        private string settingsVersion = "1";

        /// <summary>
        /// Captures GBForm.UserID when the form is created, so the user must already be known by
        /// then; the bookmark repository built in the constructor reuses this query.
        /// </summary>
        private BookmarkQuery bookmarkQuery = new(GBForm.UserID);
        /// <summary>
        /// The repository is only created when Value is first read, so building the form opens no
        /// database access here.
        /// </summary>
        private Lazy<BenutzerRepository> benutzerRepository = new Lazy<BenutzerRepository>(() => new BenutzerRepository(GBDB.Instance));

        #endregion fields async

        private readonly List<string> entryIDs = new List<string>();
        private BlockingCollection<int> dokumentMonitorBlocking = new BlockingCollection<int>();

        #endregion fields

        #region constructors

        /// <summary>
        /// The Lazy parameters let the print controller and the message manager be created on first
        /// use rather than at startup. The scope is kept in IoC for later Resolve calls, such as
        /// the feedback view and controller.
        /// </summary>
        public GEObüroMain(ILifetimeScope lifetimeScope, Lazy<DruckController> druckController,
            Lazy<IProcessMessageManager> processMessageManagerFactory)
            : base("GEObüro")
        {
            this.processMessageManagerFactory = processMessageManagerFactory;
            druckControllerInstance = druckController;
            IoC = lifetimeScope;

            // The splash screen comes from the same scope, so the text shows up in the splash
            // instance already on screen.
            var splashscreen = lifetimeScope.Resolve<ISplashScreen>();
            splashscreen.SetText("Starte GEObüro");

            History = null; //Navigationsverlauf inititalisieren
            WaitView.ParentForm = null;

            // In the designer, everything that needs the database, the licence or global state is
            // skipped.
            if (!DesignTime)
            {
                // This only subscribes to Load, so it can run before InitializeComponent even
                // though it touches no designer controls.
                RegisterForRestoreSettingsToFloatForms();

                #region async initializers

                // The lambda captures bookmarkQuery, so the repository built later uses the query
                // bound to the user ID from field initialization.
                bookmarkRepository = new Lazy<BookmarkRepository>(() => new BookmarkRepository(GBDB.Instance, bookmarkQuery));

                #endregion async initializers

                // to get panels look really native and pretty - see
                // https://documentation.devexpress.com/#WindowsForms/CustomDocument11317
                // "The default value is false since the actual position of the panels can be different from their recorded bounds,
                // especially when AutoScale is on. We suggest that you set this property to true when your project contains no control
                // with AutoScale enabled or when you do not set dock panel sizes as a percentage of their initial size.
                // Do not enable this property if you use the TileHorzContainer and TileVertContainer auto-hide containers.
                DevExpress.XtraBars.Docking.DockPanel.OptimizeBoundsCalculation = true;
                gbform = this;
                DialogResult = DialogResult.OK;

                kostenordnungsManager = new KostenordnungsManager();

                // The system menu is extended on Load, when the window handle exists, rather than
                // in the constructor.
                this.Load += (_, __) => AppendSystemMenu();

                // The database size is logged only while DatabaseSizeInM is still unset; the
                // handler runs asynchronously after the form is shown.
                if (DatabaseSizeInM == null)
                    Shown += GEObüroMain_OnShown_LogDatabaseSize;
            }

            #region designed components

            // Creates every designer control; all later lines that use barManager1,
            // xtraTabbedMdiManager1 or the bar items depend on this call, so nothing above may
            // touch them.
            InitializeComponent();
            // Must follow InitializeComponent because it configures xtraTabbedMdiManager1.
            RegisterDürfenEigeneFensterSein();

            InitBarManager();

            InitAlertControl();

            BarItemsRegisterForControlValidation();

            // Without an InfoURL in the update settings, the start-page button is disabled through
            // the licence extender.
            if (string.IsNullOrEmpty(new UpdateCheckIni(LizenzManager).InfoURL))
                modulExtender.SetLizenzOnce(barButtonItemStartseite, LizenzControllerExtender.Modul.Disabled);

            // Lets saved layouts include the links nested inside sub-menus, not just top-level
            // items.
            barManager1.OptionsLayout.AllowSerializeBarSubItemChildren = true;

            // Gets the bookmarks bar's name; the instance is not kept, so only the work done in
            // its constructor counts.
            new BarManagerSymbolleistenFixierenInitializer(barManager1, new[] { barBookmarks.BarName });

            #endregion designed components

            if (!DesignTime)
            {
                var lizenzbestimmungen = new Lizenzbestimmungen(lizenzManager);
                // Feedback stays disabled until the user has seen the licence terms;
                // OpenFeedbackDialog checks this Enabled flag.
                this.barButtonItemFeedback.Enabled = lizenzbestimmungen.HasUserSeen();
                this.barButtonItemFeedback.ItemClick += BarButtonItemFeedback_ItemClick;

                // The check item and the order filter combobox mirror each other: it starts from
                // the combobox's value, a click writes to the combobox, and an index change writes
                // back.
                barCheckItemArchivAktiv.Checked = AuftragFilterCombobox.ShowAlleAufträge;
                barCheckItemArchivAktiv.ItemClick += (_, __) => AuftragFilterCombobox.ShowAlleAufträge = barCheckItemArchivAktiv.Checked;
                AuftragFilterCombobox.SelectedIndexChanged += (_, __) => barCheckItemArchivAktiv.Checked = AuftragFilterCombobox.ShowAlleAufträge;

                // Interprozesskommunikation
                InitInterProcessCommunication();

                //Skin der sonstigen Symbolleisten ändern
                SkinMenuInitializer.ActivateSkin("WXI");

                // Event-Suscription fürs Ersetzen der Ribbon-ToolTips durch Symbolleisten-ToolTips
                xtraTabbedMdiManager1.ToolTipController.BeforeShow += ToolTipController_BeforeShow;
                // Removing the handler on dispose leaves the tooltip controller with no delegate
                // pointing at the disposed form.
                Disposed += (_, __) => xtraTabbedMdiManager1.ToolTipController.BeforeShow -= ToolTipController_BeforeShow;

                barSubItemPlanung.Visibility = BarItemVisibility.Always;

                //Dynamische Bennennung der Symbolleisten
                for (int i = 0; i < bar2.LinksPersistInfo.Count; i++)
                {
                    // Only sub-menu links rename their category, and the ampersand that marks the
                    // mnemonic is removed: a sub-menu with caption "&Planung" at index 4 names
                    // category 4 "Planung".
                    if (bar2.LinksPersistInfo[i].Item is BarSubItem)
                    {
                        string caption = bar2.LinksPersistInfo[i].Item.Caption.Replace("&", "");
                        barManager1.Categories[i].Name = caption;
                    }
                }

                // eine Category weniger wird aufgrund der SharedDictionaryStorage angelegt, diese muss manuell hier bennant werden, ansonsten werden alle frei bennanten Category im Designer gelöscht
                // "Category 11" ist immer die letzte aktive Category
                barManager1.Categories[barManager1.Categories.Count - 1].Name = "Sonstiges";

                // Every user whose ID is not 0 loses the database export/import, ZIP document
                // import and district items.
                if (GBForm.UserID != 0)
                {
                    barButtonItemDBExport.Visibility = BarItemVisibility.Never;
                    barButtonItemDBImport.Visibility = BarItemVisibility.Never;
                    barButtonItemImportZipDokumente.Visibility = BarItemVisibility.Never;
                    barButtonItemGemarkungsExport.Visibility = BarItemVisibility.Never;
                    barButtonItemGemarkungen.Visibility = BarItemVisibility.Never;
                }

                // A static setting, so it sets the highlight colour for every form that uses
                // ColorizeBarButtons.
                VELVORA.Core.Forms.Behaviors.ColorizeBarButtons.SelectionBackColor = Constants.GEObüroColor;

                //Module die nicht lizensiert sind disablen und Zugriff durch Events überwachen:
                modulExtender.Process(lizenzManager);
                // Runs after the licence has been applied to the modules, so the extender starts
                // from the final enabled states.
                barItemExtender.Init();
                SubscribeToNoLizenzValid(); // WindowsLizenzen

                // Booking signatures can only be verified when the BSDOKU module is licensed.
                BuchungSigner.AllowVerification = LizenzManager.Module.BSDOKU;

                AuftragFilterCombobox.Requery();
                // Reads the property only for the side effect of its getter; the value is
                // discarded.
                _ = FirmaFilterCombobox;

                // #. Title
                Text = SetFensterTitel();

                // The designer caption is used as a format template: with a caption such as
                // "Benutzer {0}", the current user name takes the place of {0}. Literal braces in
                // the caption would make string.Format throw.
                barButtonItemBenutzer.Caption = string.Format(barButtonItemBenutzer.Caption, UserName);

                //Bearbeitenmenü deaktivieren, wenn kein Benutzer zugeordnet ist:
                disableBearbeitenMenu();

                //Hintergrundbild
                if (File.Exists(GBEinstellungen.Basispfad + "\\hintergrund.png"))
                {
                    // The file is read through a stream that is closed right after, and the copy of
                    // the loaded Bitmap keeps its own pixel data, so hintergrund.png stays unlocked
                    // while the application runs.
                    using (var fs = File.OpenRead(GBEinstellungen.Basispfad + "\\hintergrund.png"))
                    using (var geladen = new Bitmap(fs))
                    {
                        pictureEditBackground.Image = new Bitmap(geladen);
                    }

                    // A custom background is stretched over the whole client area.
                    pictureEditBackground.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
                    BackgroundImage = pictureEditBackground.Image;
                    BackgroundImageLayout = ImageLayout.Stretch;
                }
                else
                {
                    // With no custom file, the embedded image is used, and every pixel with the
                    // colour of its top-left pixel becomes transparent, so its plain border
                    // disappears.
                    var image = new Bitmap(this.GetType().Assembly.GetManifestResourceStream("VELVORA.GEObüro.hintergrund.png"));
                    Color transparentColor = image.GetPixel(0, 0);
                    image.MakeTransparent(transparentColor);
                    
                    pictureEditBackground.Image = image;
                    // The embedded image keeps its size and stays centred instead of being
                    // stretched.
                    pictureEditBackground.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Clip;
                    pictureEditBackground.Properties.PictureAlignment = ContentAlignment.MiddleCenter;
                    BackgroundImageLayout = ImageLayout.Center;
                }
                // Applies to both branches: the form background always shows the same image as the
                // picture editor.
                BackgroundImage = pictureEditBackground.Image;
                // Checked now and again after each tab change: with zero pages the picture shows,
                // and opening the first tab hides it.
                SetBackgroundVisibility();
                xtraTabbedMdiManager1.PageAdded += (_, __) => SetBackgroundVisibility();
                xtraTabbedMdiManager1.PageRemoved += (_, __) => SetBackgroundVisibility();
                xtraTabbedMdiManager1.AppearancePage.HeaderActive.BackColor = Constants.GEObüroColor;

                // Telephony is set up only in the GEObüro start mode, and only once the form is
                // visible.
                if (StartModus == StartModi.GEObüro)
                {
                    Shown += GEObüroMain_InitTapi_Shown;
                }

                var paintStyle = new List<IBarItemPaintStyle>()
                {
                    new BarEditItemPaintStyle(),
                    new BarSubItemPaintStyle(),
                    new BarContentPaintStyle(),
                };

                // Switching icon size updates largeBarIcons and rebuilds the bookmark toolbar; the
                // null check covers the case where that initializer does not exist yet.
                this.barItemlargeIconsChanger = new BarItemLargeIconsChanger(barManager1);
                this.barItemlargeIconsChanger.LargeIconsChanged += (sender, e) =>
                {
                    largeBarIcons = e.IsChecked;
                    bookmarkToolBarInitializer?.Init();
                };

                ToggleMenuItemLizenzbestimmungen();
            }

            new LizenzFileDragDrop(this);
            // The MDI client is the area under the tabs, so dragging over empty space goes through
            // mdiClient_DragOver.
            MdiClientSubclasser.GetMdiClient(this).DragOver += mdiClient_DragOver;

            // Lazy, so the communicator is created on first use; the Amtsauswertung form gets the
            // Lazy itself, while the quick-access form reads its Value.
            userCommunicator = CoreFactory.CreateUserCommunicatorLazy(this);

            HookUpOnFirmaId();

            // The company selection used by the quick-start condition is disposed together with
            // the form.
            var firmaSelection = new Firma(null);
            Disposed += (_, __) => firmaSelection.Dispose();

            // The quick start gets callbacks instead of direct access: glyph lookup by name or
            // item and opening an MDI form by name and ID.
            var schnellStart = new BarEditItemSchnellstartInitializer(barManager1, barEditItemSchnellStart, GBDB.Instance,
                (string name) => GetGlyphByName(name),
                (DevExpress.XtraBars.BarItem item) => GetGlyphByItem(item),
                (string name, int id) => ShowMdiForm(name, id),
                new SchnellStartCondition(firmaSelection));

            barManager1.Items.CollectionChanged += OnEnableMonitoring;

            // F11 starts the barcode reader, whose text goes into the quick-start field, so
            // schnellStart must exist before this line. The fixed key string names the reader's
            // stored window settings.
            new BarCodeScannerByKey(this,
                barManager1,
                Keys.F11,
                (text) => schnellStart.PasteText(text),
                new FormSettingsInitializer("Barcode Leser", "000252D8-4815-4238-858A-0DC35965B012", GBDB.Instance, GBForm.UserID)
            );

            new SharedDictionaryStorageInitializer(sharedDictionaryStorage, new FuncServiceCreator<IUserCommunicator>(() => VELVORA.Core.Forms.CoreFactory.CreateUserCommunicator(this)));

            AddButtonEvents();

            // Shown handlers run in the order they were added, so the taskbar items are set before
            // open documents are accepted.
            Shown += (_, __) => SetTaskbarItems();
            Shown += (_, __) => AcceptAllOpenDocuments();
            // Assigns the current value to itself, so the property's setter runs again once the
            // window is visible.
            Shown += (_, __) => GBEinstellungen.DokumentAblageZiel = GBEinstellungen.DokumentAblageZiel;

            // All three repositories share one connector adapter. The monitor gets callbacks
            // instead of the form: a disposed check, the saved queries, the names of reminder
            // windows already open, and a BeginInvoke wrapper that moves ShowErinnerung onto the
            // form's UI thread.
            void erinnerungenMonitorInit()
            {
                var connector = new VELVORA.Core.Data.DbConnectorAdapter(GBDB.Instance);
                var erinnerungenRepository = new ErinnerungenRepository(GBForm.GEObüroParameter.UserID, connector);
                var suchAbfrageRepository = new SuchAbfragenRepository(connector);
                var mitarbeiterRepo = new MitarbeiterRepository(connector);
                erinnerungenMonitor = new ErinnerungenMonitor(
                    () => IsDisposed,
                    erinnerungenRepository,
                    suchAbfrageRepository,
                    mitarbeiterRepo,
                    () => SuchabfragenContainer.GetSuchAbfragenContainerFromDatabase().GespeicherteAbfragen.Cast<SuchAbfrage>().ToList(),
                    () => GetAbfragenForOpenedErinnerungen(),
                    (abfrage) => BeginInvoke(new Action(() => ShowErinnerung(abfrage, false))),
                    GBForm.GEObüroParameter,
                    () => GBEinstellungen.IsAutoOpenPrefixErinnerungenActive);
            }

            // Must run before the two initializers below, which get erinnerungenMonitor as an
            // argument.
            erinnerungenMonitorInit();

            new ErinnerungenMitDatenBarSubItemInitializer(popupMenuAktiveErinnerung, (string name) => ShowErinnerung(name, false), erinnerungenMonitor, this, barButtonItemErinnerungen);
            new ErinnerungenMitDatenBadgeInitializer(barItemAktiveErinnerungen, adornerUIManager1, erinnerungenMonitor, Constants.GEObüroColor, this);

            if (LizenzManager.Module.BSTERMIN)
            {
                barSubItemPlanung.Visibility = BarItemVisibility.Always;
            }

            barButtonItemKostatWeb.Enabled = GBEinstellungen.IsKoStatWebAktiv();
            // If no KoStat address is configured, or it is blank, a fixed default address is
            // opened instead.
            barButtonItemKostatWeb.ItemClick += (_, __) =>
            {
                string url = GBEinstellungen.KoStatUrl;
                if (string.IsNullOrWhiteSpace(url))
                    url = "https://www.velvora.example";
                Process.Start(url);
            };

            // If HotlineCall.Exists() returns false, the hotline button is hidden instead of
            // disabled.
            if (!HotlineCall.Exists())
                barButtonItemHotline.Visibility = BarItemVisibility.Never;
        }

        /// <summary>
        /// Collects the Tag text of every open query window; children of another type, or with a
        /// non-string Tag, are skipped.
        /// </summary>
        private List<string> GetAbfragenForOpenedErinnerungen() => MdiChildren.Where(form => form is FormAbfragen && form.Tag is string).Select(form => (string)form.Tag).ToList();

        #region XtraSerializationHelper

        /// <summary>
        /// Does nothing unless floating MDI windows are enabled. The nested subscription means the
        /// FormSettingsItem callbacks are set only on the first Shown after Load, once the tabbed
        /// manager is ready.
        /// </summary>
        private void RegisterForRestoreSettingsToFloatForms()
        {
            if (!GBEinstellungen.ActiveMdiFloating)
                return;

            Load += (sender, e) =>
            {
                Shown += (_, __) =>
                {
                    FormSettingsItem.IsFloating = IsFloatMdiForm;
                    FormSettingsItem.FloatForm = FloatMdiForm;
                };
            };

        }

        /// <summary>
        /// The null-conditional operators give false when the manager or its float list is missing;
        /// SingleOrDefault throws if the same form is listed twice.
        /// </summary>
        public bool IsFloatMdiForm(Form form)
        {
            return xtraTabbedMdiManager1?.FloatForms?.SingleOrDefault(f => f == form) != null;
        }

        #endregion

        #region EndFloating / EndDocking

        /// <summary>
        /// Floating is only allowed with the setting enabled; both end events are hooked only in
        /// that case.
        /// </summary>
        private void RegisterDürfenEigeneFensterSein()
        {
            if (!GBEinstellungen.ActiveMdiFloating)
                return;

            xtraTabbedMdiManager1.FloatOnDrag = DevExpress.Utils.DefaultBoolean.True;
            xtraTabbedMdiManager1.EndFloating += XtraTabbedMdiManager1_EndFloating;
            xtraTabbedMdiManager1.EndDocking += XtraTabbedMdiManager1_EndDocking;
        }

        // wenn das Formular im Dialog-Modus ist, dann wird einfach EndFloading ausgelöst, 
        // wenn dieser aber wieder verlassen wird sollte die ToolBar der Übersichtsseite auch nicht mehr sichtbar sein
        private void XtraTabbedMdiManager1_EndDocking(object sender, DevExpress.XtraTabbedMdi.FloatingEventArgs e)
        {
            // Only FormDetail children have a ribbon to hide when they dock back into a tab.
            if (e.ChildForm is FormDetail formdetail)
            {
                formdetail.VisibleRibbon(false);
            }
        }

        private void XtraTabbedMdiManager1_EndFloating(object sender, DevExpress.XtraTabbedMdi.FloatingEventArgs e)
        {
            // Any child that is not a FormDetail is passed on as null.
            EnableRibbonOn(e.ChildForm as FormDetail);
        }

        #endregion

        /// <summary>
        /// The two size queries run one after the other and their results go into one structured
        /// log entry.
        /// </summary>
        private async void GEObüroMain_OnShown_LogDatabaseSize(object sender, EventArgs e)
        {
            string totalSize = await new TotalSpaceUsedQuery().ClauseTransaction(TableName.None, true);
            string logSize = await new LogSpaceUsedQuery().ClauseTransaction(TableName.None, true);
            logger.Info("{Datenbankgröße}: Total Size: {@DatabaseSize}; Log Size: {LogSize}", GBEinstellungen.Datenspeicherung, @totalSize, @logSize);
        }

        #region functions

        private string SetFensterTitel()
        {
            // Produces "product short-version - office name", with the licence marker and the
            // short office name appended when the analyser finds that licence.
            var title = Application.ProductName + " " + GBForm.GEObüroParameter.VersionShort + " - " + this.LizenzManager.BueroName;
            if (VELVORA.GEObüro.BL.VelvoraLizenzAnalyser.IsVelvoraLizenzIn(LizenzManager))
            {
                title += " ### VELVORA Lizenz erkannt: " + LizenzManager.BueroKurzname;
            }
            return title;
        }

        /// <summary>
        /// Does nothing if feedback is disabled or the controller refuses; otherwise the click is
        /// posted through BeginInvoke and runs after the current message.
        /// </summary>
        private void OpenFeedbackDialog()
        {
            if (!barButtonItemFeedback.Enabled)
                return;

            if (IoC.Resolve<FeedbackController>().CanShowFeedbackToUser())
                BeginInvoke(new Action(() => barButtonItemFeedback.PerformClick()));
        }

        private void BarButtonItemFeedback_ItemClick(object sender, ItemClickEventArgs e)
        {
            try
            {
                // The feedback view is resolved by name each time, so every click gets the
                // instance the container gives out; cancelling the view ends the click silently.
                var view = IoC.ResolveNamed<IView>("Feedback");
                view.Show();
            }
            catch (OperationCanceledException)
            {
                return;
            }
        }

        private void InitAlertControl()
        {
            // The two alert buttons look alike apart from their icons; the names set from the
            // constants are what tell them apart.
            AddButtonToAlertControl(Ressource.Icons16.star_gelb_16x16, "Hinzufügen zum Schnellzugriff", STR_ButtonBookmark);
            AddButtonToAlertControl(Ressource.Icons16.Task_Add_16x16, "Hinzufügen als Aufgabe", STR_ButtonTask);
        }

        private void AddButtonToAlertControl(Bitmap image, string hint, string name)
        {
            var button = new DevExpress.XtraBars.Alerter.AlertButton(image);
            button.Hint = hint;
            button.Name = name;

            alertControlForMessage.Buttons.Add(button);
        }

        private void GEObüroMain_InitTapi_Shown(object sender, EventArgs e)
        {
            // The handler unsubscribes itself, so TAPI is set up only on the first Shown.
            Shown -= GEObüroMain_InitTapi_Shown;

            tapiManager.InitTAPI();
        }

        public bool ShowAlleAufträge => AuftragFilterCombobox.ShowAlleAufträge;

        /// <summary>
        /// Die Hintergrund wird dann angezeigt, wenn kein Tab geöffnet ist.
        /// </summary>
        private void SetBackgroundVisibility()
        {
            pictureEditBackground.Visible = xtraTabbedMdiManager1.Pages.Count == 0;
        }

        /// <summary>
        /// These items make the focused editor validate before their click runs, so navigation,
        /// saving or closing cannot pass over invalid input.
        /// </summary>
        private void BarItemsRegisterForControlValidation()
        {
            barButtonItemVorwärts.CausesValidation = true;
            barButtonItemZurück.CausesValidation = true;
            barButtonItemNeu.CausesValidation = true;
            barButtonItemSpeichern.CausesValidation = true;
            barButtonItemAktualisieren.CausesValidation = true;
            barButtonItemAlleFensterSchließen.CausesValidation = true;
            barButtonItemBenutzer.CausesValidation = true;
            barButtonItemBeenden.CausesValidation = true;
        }

        /// <summary>
        /// Finds the external-program item whose command matches, removes its existing link from
        /// the sub-menu and adds it again, so repeated calls leave one link. If no item matches,
        /// nothing is added; BeginUpdate/EndUpdate batch the change.
        /// </summary>
        private void AddExternesProgrammLink(BarSubItem barSubItem, string extProgrammBefehl, bool beginGroup = false)
        {
            barManager1.BeginUpdate();
            var item = barManager1.Items.FirstOrDefault(o => o is ExternProgrammMenuItem menuItem
                 && menuItem.ExternesProgramm is ReadonlyExternesProgramm reader
                 && reader.Befehl == extProgrammBefehl);

            var itemToRemove = barSubItem.ItemLinks.FirstOrDefault(o => o.Item == item);
            if (itemToRemove != null)
                barSubItem.ItemLinks.Remove(itemToRemove);

            if (item != null)
                barSubItem.ItemLinks.Add(item).BeginGroup = beginGroup;

            barManager1.EndUpdate();
        }

        private Image GetGlyphByName(string name)
        {
            // The first two characters of the name are removed before the lookup, so "xxAuftrag"
            // searches for "Auftrag"; shorter names throw, and so does a match that is not a
            // BarButtonItem.
            var item = (BarButtonItem)FindItemByTableName(name.Substring(2));
            return GetGlyphByItem(item);
        }

        /// <summary>
        /// Precedence is image index, then image key, then the item's own Glyph, so an item with
        /// index 3 takes its image from the 16x16 collection even if a key is set.
        /// </summary>
        private Image GetGlyphByItem(DevExpress.XtraBars.BarItem barItem)
        {
            if (barItem.ImageIndex >= 0)
            {
                return imageCollection16_16.Images[barItem.ImageIndex];
            }
            if (!string.IsNullOrEmpty(barItem.ImageOptions.ImageKey))
            {
                return imageCollection16_16.Images[barItem.ImageOptions.ImageKey];
            }
            return barItem.Glyph;
        }

        private void AddButtonEvents()
        {
            barLargeButtonItemAmt.ItemClick += (_, __) => OpenAmtsauswertungForm();
            // The button's pressed state decides whether the quick-access window opens or closes.
            barLargeButtonItemSchnellzugriff.ItemClick += (_, __) => OpenCloseSchnellzugriffForm(barLargeButtonItemSchnellzugriff.Down);
        }

        private void OpenAmtsauswertungForm()
        {
            var form = new AmtsauswertungForm(userCommunicator);
            form.ShowDialog();
        }

        /// <summary>
        /// Opening builds a new window each time and hides the bookmarks bar; closing drops the
        /// reference and rebuilds the bookmark toolbar in its place.
        /// </summary>
        private void OpenCloseSchnellzugriffForm(bool open)
        {
            barLargeButtonItemSchnellzugriff.Down = open;
            if (open)
            {
                schnellzugriffForm = new SchnellzugriffForm(GBDB.Instance, userCommunicator.Value, GBForm.GEObüroParameter, this);
                schnellzugriffForm.Show();
                barBookmarks.Visible = false;
            }
            else
            {
                schnellzugriffForm?.Close();
                schnellzugriffForm = null;

                bookmarkToolBarInitializer?.Init();
            }
        }

        #endregion functions
        #endregion constructors
    }
}
