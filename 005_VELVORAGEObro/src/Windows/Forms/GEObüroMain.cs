/*
 * Holds the state of the application's main window: its DevExpress menu and toolbar items, the
 * docking and tabbed-document managers, the controllers and monitors it owns, and static members
 * other code reads without a form reference. Most static properties pass straight through to
 * GBForm.GEObüroParameter, so values such as the employee id, user name, grid font and temp folder
 * live there and not here. Two static caches refresh themselves when read: the settings object is
 * rebuilt when it is null or older than 600 minutes, and the rights configuration is fetched again
 * every five minutes. After each rights fetch, the order filter combobox on the live form, reached
 * through gbform, may be told that its selection changed. A non-null GBEinstellungenStatic
 * replaces the settings cache entirely, and the two user32 imports with the MF_ flag constants are
 * what is needed to add entries to the window's system menu.
 */
using DevExpress.XtraBars;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.BL.Drucken;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Data.Models;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.Dokumente.Controller;
using VELVORA.GEObüro.Erinnerungen;
using VELVORA.GEObüro.Forms;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Lizenzen;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Rechtegruppe.Data;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.Terminkalender.Forms;
using NLog;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms {
    public partial class GEObüroMain : GEObüroIconForm, IExecutor, IExecutable, IFirmaSelection, IApplicationUIController, ISettingsUI {
        #region Felder
        private DruckController druckController;
        /// <summary>
        /// Public static and mutable, so one value is shared by the whole process and any code may
        /// replace it.
        /// </summary>
        public static DatabaseInfo DBInfo;
        /// <summary>
        /// Static handle to the main form; meineRechte checks it for null before using the filter
        /// combobox, so rights can be read before any form is assigned here.
        /// </summary>
        public static GEObüroMain gbform;
        /// <summary>
        /// Backing cache for GBEinstellungen; null means not loaded yet, which
        /// LoadingGBEinstellungen reports.
        /// </summary>
        private static GEObüroEinstellungen gbEinstellungen = null;
        /// <summary>
        /// new DateTime() is DateTime.MinValue, so until the setter runs, any comparison with
        /// DateTime.Now treats the cache as expired.
        /// </summary>
        private static DateTime gbEinstellungenTimeout = new DateTime();
        /// <summary>
        /// Also starts at DateTime.MinValue; meineRechte moves it five minutes past the current
        /// time on each refetch.
        /// </summary>
        private static DateTime rechteTimeout = new DateTime();
        private static GBZugriffsrecht zugriffsrechtAlle = default;
        /// <summary>
        /// Starts null; it is the container whose components are disposed together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private bool barCaptionsVisible = false;
        public bool largeBarIcons = false;
        private bool startSchnellzugriffAsForm;
        private bool showTextInBookmarks;
        private BarItemLargeIconsChanger barItemlargeIconsChanger = null;
        /// <summary>
        /// Lazy wrapper, so the communicator is only built when .Value is first read.
        /// </summary>
        private Lazy<IUserCommunicator> userCommunicator;
        private Process terminkalenderAutostartProcess;
        private FirmaFilterEditWrapper firmaFilterCombobox;
        private object[] settingStorage;
        public string MenuClickDefaultID = "";
        private KostenordnungsManager kostenordnungsManager;
        public static ISplashScreen splashForm = null;
        /// <summary>
        /// Public static and not readonly, so any code can swap the colour for every later reader;
        /// Color.FromArgb with three arguments gives red 63, green 186, blue 126 at full opacity
        /// (alpha 255).
        /// </summary>
        public static Color GBGreenColor = Color.FromArgb(63, 186, 126);
        /// <summary>
        /// Lazy wrapper whose Value creates a print controller on first access; the plain
        /// druckController field is a separate reference and is not set by this wrapper.
        /// </summary>
        private Lazy<DruckController> druckControllerInstance;
        private const int updateMenuItemsDuringSetSettingsWithLayoutVersion = 11;
        private bool openWindowsFromSettings = false;
        private SchnellzugriffForm schnellzugriffForm;
        /// <summary>
        /// Static nullable bool, shared by all instances; it starts null, which lets code tell "not
        /// set yet" apart from an explicit false.
        /// </summary>
        private static bool? noValidLizenz;
        private bool processingNoLizenzFound;
        private static RechtekonfigurationsFactory rechtekonfigurationsFactory = null;
        private bool createNextFormInsteadOfOpen;
        #endregion
        #region Properties / Events
        /// <summary>
        /// Subscribers attach here; when there are none the delegate is null, so code that raises
        /// it must check for null first.
        /// </summary>
        public event KonfigurationsAenderungEvent KonfigurationsAenderung;

        /// <summary>
        /// This and the following static properties hold no state of their own: every read and
        /// write goes to GBForm.GEObüroParameter, so the value is whatever that object holds when
        /// called.
        /// </summary>
        public static int MitarbeiterID {
            get { return GBForm.GEObüroParameter.MitarbeiterID; }
            set { GBForm.GEObüroParameter.MitarbeiterID = value; }
        }

        public static int MitarbeiterFirma {
            get { return GBForm.GEObüroParameter.MitarbeiterFirma; }
            set { GBForm.GEObüroParameter.MitarbeiterFirma = value; }
        }

        public static string AbteilungsMitarbeiter {
            get { return GBForm.GEObüroParameter.AbteilungsMitarbeiter; }
            set { GBForm.GEObüroParameter.AbteilungsMitarbeiter = value; }
        }

        public static string MitarbeiterName {
            get { return GBForm.GEObüroParameter.MitarbeiterName; }
            set { GBForm.GEObüroParameter.MitarbeiterName = value; }
        }

        public static string UserName {
            get { return GBForm.GEObüroParameter.UserName; }
            set { GBForm.GEObüroParameter.UserName = value; }
        }

        public static int ComputerID {
            get { return GBForm.GEObüroParameter.ComputerID; }
            set { GBForm.GEObüroParameter.ComputerID = value; }
        }

        /// <summary>
        /// Read-only here; the start mode can only be changed through GEObüroParameter itself.
        /// </summary>
        public static StartModi StartModus => GBForm.GEObüroParameter.StartModus;

        private bool ShowTextInBookmarks {
            // Prefers the toolbar initializer's own ShowText once that object exists, and falls
            // back to the stored field while bookmarkToolBarInitializer is still null.
            get => bookmarkToolBarInitializer?.ShowText ?? showTextInBookmarks;
            // The field is always written first, so a value set before the initializer exists is
            // kept and returned by the getter; once the initializer exists it also receives the
            // value.
            set {
                showTextInBookmarks = value;
                if (bookmarkToolBarInitializer != null) {
                    bookmarkToolBarInitializer.ShowText = value;
                }
            }
        }

        /// <summary>
        /// Instance property but backed by the shared parameter object, so a change made through
        /// one form is seen by every reader of GEObüroParameter.GridFont.
        /// </summary>
        public string GridFont {
            get => GBForm.GEObüroParameter.GridFont;
            set => GBForm.GEObüroParameter.GridFont = value;
        }

        /// <summary>
        /// Returns the cached rights configuration and fetches it again through getRechteKonfig
        /// when the cache is null or its five-minute window has passed. Example: a read at 10:00
        /// fetches and sets the timeout to 10:05; reads until 10:05 return the same object; the
        /// first read after 10:05 fetches again.
        /// </summary>
        public static Rechtekonfiguration meineRechte {
            get {
                if (rechteTimeout < DateTime.Now || _meineRechte == null) {
                    // The timeout moves forward before the fetch. If getRechteKonfig throws while
                    // an older value is cached, that older value keeps being returned until the
                    // new timeout passes; a null cache is tried again on the very next read
                    // because of the null check.
                    rechteTimeout = DateTime.Now.AddMinutes(5);
                    // The previous configuration is kept so the filter combobox can compare old
                    // and new rights.
                    var org = _meineRechte;
                    _meineRechte = getRechteKonfig();

                    // Runs only while a main form is registered; SelectedIndexChanged is raised
                    // only when ShouldRaiseSelectedIndexChanged returns true for the old/new pair,
                    // so a refresh alone does not fire it.
                    if (gbform != null && gbform.AuftragFilterCombobox.ShouldRaiseSelectedIndexChanged(org, _meineRechte)) {
                        gbform.AuftragFilterCombobox.RaiseSelectedIndexChanged();
                    }
                }
                return _meineRechte;
            }
        }

        /// <summary>
        /// Both this property and the method below delegate to GEObüroParameter; this class adds no
        /// logic of its own.
        /// </summary>
        public static string TempVerzeichnis => GBForm.GEObüroParameter.TempVerzeichnis;

        public static string GetTempFileNameWithoutExtension() => GBForm.GEObüroParameter.GetTempFileNameWithoutExtension();

        /// <summary>
        /// Reads the field, not GBEinstellungen, so checking it never starts a load. It also stays
        /// true while GBEinstellungenStatic supplies the settings, because that path never fills
        /// gbEinstellungen.
        /// </summary>
        public static bool LoadingGBEinstellungen { get { return gbEinstellungen == null; } }
        public static GEObüroEinstellungen GBEinstellungen {
            get {
                // A non-null GBEinstellungenStatic wins outright: no expiry check, no Create call,
                // and the cache below is left untouched.
                if (GBEinstellungenStatic != null) {
                    return GBEinstellungenStatic;
                }

                // Reload when never loaded or past the timeout. Example: loaded at 08:00 sets the
                // timeout to 18:00 (600 minutes); a read at 17:59 reuses the object, and the first
                // read after 18:00 calls Create again.
                if ((gbEinstellungen == null) || (gbEinstellungenTimeout < DateTime.Now))
                {
                    // Assigned through the property setter rather than the field, so the new
                    // object and its fresh timeout are set together.
                    GBEinstellungen = GEObüroEinstellungen.Create();
                }

                return gbEinstellungen;
            }
            set {
                // Any assignment, null included, restarts the 600-minute window; after a null
                // assignment the next read still reloads, because the null check comes first.
                gbEinstellungen = value;
                gbEinstellungenTimeout = DateTime.Now.AddMinutes(600);
            }
        }
        #endregion

        #region Konstanten
        /// <summary>
        /// Win32 InsertMenu from user32: inserts an item, separator or submenu into an existing
        /// menu. How uPosition and uIDNewItem are read depends on the MF_ flags below.
        /// </summary>
        [DllImport("user32", EntryPoint = "InsertMenu", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        static extern bool InsertMenu(IntPtr hMenu, int uPosition, int uFlags, IntPtr uIDNewItem, String lpNewItem);

        /// <summary>
        /// Win32 GetSystemMenu: with bRevert false it returns the handle of the window's system
        /// menu copy, which InsertMenu can then change.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetSystemMenu", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall)]
        static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);

        private const int MSG_GG_OpenAuftragID = 1568;
        private const int MSG_GG_SaveDokumente = 1569;
        private const int MSG_SET_EMAIL = 1632;
        private const int MSG_FILE_TO_PRINTQ = 1600;
        private const int MSG_MAIL_SENT = 1648;
        /// <summary>
        /// Standard Windows message number for handing a block of data to another window, usable
        /// across process boundaries.
        /// </summary>
        public const int WM_COPYDATA = 0x4A;

        private ContextMenu benutzerEinstellungenMenu;

        private const int MSG_GG_TellAuftragID = 1568;
        private const int MSG_NAVIGATE = 1584;
        private const int ID_EDIT_PASTE = 0xE125;
        const int MSG_PRINTJOB_PROCESSED = 1570;
        /// <summary>
        /// InsertMenu flag: uPosition is taken as a zero-based index into the menu rather than as a
        /// command id.
        /// </summary>
        const int MF_BYPOSITION = 0x400;
        /// <summary>
        /// InsertMenu flag: uIDNewItem is taken as the handle of a submenu to open from the new
        /// entry.
        /// </summary>
        const int MF_POPUP = 0x00000010;
        /// <summary>
        /// InsertMenu flag: adds a horizontal separator line; the text argument is not used for it.
        /// </summary>
        const int MF_SEPARATOR = 0x800;

        private BookmarkToolBarInitializer bookmarkToolBarInitializer;
        #endregion

        /// <summary>
        /// Milliseconds, so 2000 is two seconds. As a public const its value is copied into code
        /// compiled against it, so other assemblies see a change only after they are rebuilt.
        /// </summary>
        public const int DefaultDokumentenMonitorMillisecondsInterval = 2000;
        const string STR_ButtonBookmark = "buttonBookmark";
        const string STR_ButtonTask = "buttonTask";
        /// <summary>
        /// Static and writable, and separate from the constant above; it holds 0 until code assigns
        /// it.
        /// </summary>
        public static int DokumentenMonitorMillisecondsInterval;
        private bool appended;

        private DataTableRepository dokumentMonitorRepository;
        private DokumentBearbeitungsEndeController dokumentBearbeitungsEndeController;
        /// <summary>
        /// One NLog logger for the class, named after it by GetCurrentClassLogger; static readonly,
        /// so every instance writes through the same logger.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();
        private static object[] adressHistorieWindowsUser;
        private static object[] auftragHistorieWindowsUser;
        private ErinnerungenMonitor erinnerungenMonitor;
        /// <summary>
        /// Static nullable, starts null and is shared by all instances, like windowsUserId below.
        /// </summary>
        private static int? databaseSizeInM;
        /// <summary>
        /// readonly applies to the Lazy wrapper, which can only be set in a constructor or field
        /// initializer; the manager behind it is only built on first Value access.
        /// </summary>
        private readonly Lazy<IProcessMessageManager> processMessageManagerFactory;
        private ProcessMessageMonitor processMessageMonitor;
        private SkinMenuInitializer skinMenuManager;
        private static int? windowsUserId;
        private BenutzerLizenzMonitor benutzerLizenzMonitor;
        private bool loaded;
        /// <summary>
        /// Lazy wrapper, so the repository is only created when .Value is first read.
        /// </summary>
        private Lazy<BookmarkRepository> bookmarkRepository;
        private TerminKalenderKonfiguration terminKalenderKonfiguration;

        /// <summary>
        /// Public, so other classes can reach the bar manager directly; the fields below are its
        /// bars, dock controls, menus and items.
        /// </summary>
        public VELVORA.Core.Forms.LargeButtonBarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.Bar bar2;
        /// <summary>
        /// BarDockControls are the four form edges (top, bottom, left, right) where bars can dock.
        /// </summary>
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarSubItem barSubItemGEObüro;
        private DevExpress.XtraBars.BarSubItem barSubItemAuftrag;
        private DevExpress.XtraBars.BarSubItem barSubItemAdresse;
        private DevExpress.XtraBars.BarSubItem barSubItemVorgang;
        private DevExpress.XtraBars.BarSubItem barSubItemTagebuch;
        private DevExpress.XtraBars.BarSubItem barSubItemRechnung;
        private DevExpress.XtraBars.BarSubItem barSubItemExtras;
        private DevExpress.XtraBars.BarSubItem barSubItemFenster;
        private DevExpress.XtraBars.BarSubItem barSubItemHilfe;
        /// <summary>
        /// One of the few public items, so code outside the form can reach the print submenu and
        /// the print buttons next to it.
        /// </summary>
        public DevExpress.XtraBars.BarSubItem barSubItemDrucken;
        private DevExpress.XtraBars.BarSubItem barSubItemImport;
        private DevExpress.XtraBars.BarSubItem barSubItemExport;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemBenutzer;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemBeenden;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemDruckauftragEdieren;
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemDruckenNächstesDokument;
        /// <summary>
        /// A BarCheckItem rather than a button, so it keeps a checked or unchecked state between
        /// clicks.
        /// </summary>
        private DevExpress.XtraBars.BarCheckItem barButtonItemSofortDruckenModus;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemDruckenAlleDokumente;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemDruckliste;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemSuche;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemDBImport;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemGemarkungen;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemLänderdaten;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemImportAbrechnungsmodul;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemImportBlz;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemDBExport;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemExportAbrechnungsmodule;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAuftragBearbeiten;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemSucheAuftrag;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAuftragsliste;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemProjekt;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAktenbegleitblatt;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAuftragSchriftverkehr;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemSerienbreife;
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemNachkalkulation;
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemNebenkostenEingeben;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAktenfinder;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAdresseBearbeiten;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemSucheAdresse;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAdressliste;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAdressSchriftverkehr;
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemTelefonbuch;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAdressDublettensuche;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemOutlookSync;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemVorgangBearbeiten;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemGrenztermine;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemTerminplan;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAdresslisteZuVorgängen;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemLaufzeiten;
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemTagebuchBearbeiten;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemTruppEingeben;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemSucheTagebuch;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemTagebücherLöschen;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemTagegeldbescheinigung;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemPersonalmonatsliste;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemStundennachweis;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemStundenliste;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemTagebuchübersicht;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemÜberstundenAusbezahlen;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemTagebuchdifferenzen;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemKurzarbeitübersicht;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAbgleich;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemLohndatenExportieren;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemStundenübersicht;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemDienstreiseBearbeiten;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemDienstplan;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemDienstreiseliste;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemReisekosten;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemKfzEinsatz;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAußendiensttage;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemPkwKm;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemExterneRechnung;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAbrechnungsmodule;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemRechnungAnzeigen;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemSucheRechnung;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemStornierung;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemVorschussanforderung;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemForderungsliste;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAuslagenliste;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemRechnungsbuch;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemUmsatzstatistik;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemMahnungen;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemKontoauszügeErfassen;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemVorlagen;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemDatenpflege;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemGEObüroEinstellungen;
        private DevExpress.XtraBars.BarSubItem barSubItemSystemeinstellungen;
        private DevExpress.XtraBars.BarSubItem barSubItemBenutzerverwaltung;
        private DevExpress.XtraBars.BarSubItem barSubItemPersonalverwaltung;
        private DevExpress.XtraBars.BarSubItem barSubItemFinanzverwaltung;
        private DevExpress.XtraBars.BarSubItem barSubItemSystemdaten;
        private DevExpress.XtraBars.BarSubItem barSubItemDienstreiseEinstellungen;
        private DevExpress.XtraBars.BarSubItem barSubItemExterneProgramme;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemZusätzlicheAuftragsdaten;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemLogEinträge;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemErinnerungen;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAnpassen;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemBenutzereinstellungen;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemBenutzerKonfig;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemPasswortÄndern;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemRechtegruppe;
        private DevExpress.XtraBars.BarSubItem barSubItemTerminkalender;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAbteilung;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemMitarbeiter;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemMitarbeitergruppe;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemTagegeldtarif;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemTätigkeitsart;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemTrupp;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemErlösart;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemKonto;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAdresstyp;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemArtikelstamm;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAuftragsart;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemBemerkungsart;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemComputer;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemDruckart;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemFirma;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemFunktion;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemGemarkung;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemNebekostenart;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemNebenkostengruppe;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemVorgangsart;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemStatistikKurzname;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemReiseart;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemBegründung;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemBeginnEndeOrt;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAuslagenart;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemRessource;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemTermingruppe;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemTerminart;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemKraftfahrzeug;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemInstrument;
        private DevExpress.XtraBars.BarSubItem barSubItemAufträge;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAlleFensterSchließen;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemVorherigesFenster;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemNächstesFenster;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemHilfe;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemÜberGEObüro;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemSuportinfo;
        public DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        /// <summary>
        /// BarEditItems host an editor inside a bar; the repository items declared next to them
        /// describe such editors.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem barEditItemAuftragsfilter;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox1;
        public Controls.BarItemExtender barItemExtender;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox2;
        private DevExpress.XtraBars.BarEditItem barEditItemFirma;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox3;
        private DevExpress.XtraBars.BarEditItem barEditItemDruckjobs;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBox4;
        public DevExpress.XtraBars.BarSubItem barSubItemTechnischeDaten;
        public DevExpress.XtraBars.BarSubItem barSubItemStatistik;
        /// <summary>
        /// Public, like barItemExtender above, so code outside this class can reach both extenders.
        /// </summary>
        public Components.BarItemLizenzControllerExtender modulExtender;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemGeschäftsbuch;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemNachkalkulationsübersicht;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAuftragslistenberichte;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAuftragsübersicht;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemGemarkungsstatistik;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemNachbearbeitungen;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAuftragsbestand;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAuftragseingangskontrolle;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemVerrechnungsliste;
        public DevExpress.XtraBars.BarSubItem barSubItemIndividuelleStatistik;
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemTerminkalender;
        public DevExpress.XtraBars.BarSubItem barSubItemDienstreise;
        private DevExpress.Utils.ToolTipController toolTipController1;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemJahresendstatistik;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemStechuhr;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemSucheVorgang;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemGemarkungsExport;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemZusätzlicheAdressdaten;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemTitel;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemFernwartung;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemÜberweisungen;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemZusätzlicheMitarbeiterdaten;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemFälligkeitsliste;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemAufgabenliste;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemKostenstelle;
        /// <summary>
        /// A second public BarAndDockingController next to barAndDockingController1.
        /// </summary>
        public DevExpress.XtraBars.BarAndDockingController dockingController;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemEinsatzplanung;
        public DevExpress.XtraBars.BarSubItem barSubItemPlanung;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemSucheTermin;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemUpdateSuche;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarSubItem barSubItemSkin;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemStundensatz;
        private DevExpress.XtraBars.BarButtonItem barButtonItemHonorartafel;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonBankkennzeichen;
        private DevExpress.XtraBars.BarButtonItem barButtonItemOutlookTerminSync;
        private DevExpress.XtraBars.BarEditItem barEditItemSchnellStart;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraBars.Bar barBookmarks;
        private DevExpress.XtraBars.PopupControlContainer popupControlContainer1;
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonBookmarkDelete;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.SpinEdit spinEditBookmarkPriorität;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraBars.BarButtonItem barButtonItemExportDatenbankDokumente;
        private DevExpress.XtraBars.BarButtonItem barButtonItemImportZipDokumente;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItemLizenzAktualisieren;
        private DevExpress.XtraBars.BarButtonItem barButtonItemProcessMonitor;
        private DevExpress.XtraBars.BarButtonItem barButtonItemMailSysteminformation;
        private DevExpress.XtraBars.BarButtonItem barButtonItemSystemanalyse;
        public DevExpress.Utils.ImageCollection imageCollection32_32;
        public DevExpress.Utils.ImageCollection imageCollection16_16;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItemAmt;
        private DevExpress.XtraBars.BarButtonItem barButtonItemStartseite;
        private DevExpress.XtraBars.BarLargeButtonItem barLargeButtonItemSchnellzugriff;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDokumentBemerkung;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAnleitung;
        private DevExpress.XtraBars.BarButtonItem barButtonItemNamenszusatz;
        /// <summary>
        /// The taskbar assistant and its jump list categories and tasks add entries to the
        /// application's Windows taskbar jump list.
        /// </summary>
        private DevExpress.Utils.Taskbar.TaskbarAssistant taskbarAssistant1;
        private DevExpress.Utils.Taskbar.JumpListCategory jumpListCategoryAufträge;
        private DevExpress.Utils.Taskbar.JumpListCategory jumpListCategoryAdressen;
        private DevExpress.Utils.Taskbar.JumpListItemTask jumpListItemTaskNeuerAuftrag;
        private DevExpress.Utils.Taskbar.JumpListItemTask jumpListItemTaskNeueAdresse;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDokumentänderungen;
        private DevExpress.XtraBars.BarSubItem barSubItemDokumenteInBearbeitung;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDokumentMonitor;
        /// <summary>
        /// A BackgroundWorker runs its DoWork handler on a thread-pool thread, so that handler must
        /// not touch controls directly; ProgressChanged and RunWorkerCompleted are marshalled back
        /// when the work is started from the UI thread.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerDokumentMonitor;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAbgabeart;
        private DevExpress.XtraBars.BarButtonItem barButtonItemBuchungsÜbersicht;
        private DevExpress.XtraBars.BarButtonItem barButtonItemLizenzbestimmungen;
        private DevExpress.XtraBars.BarButtonItem barButtonItemKostatWeb;
        /// <summary>
        /// A BarCheckItem, so it keeps a checked state like the print mode item above.
        /// </summary>
        private DevExpress.XtraBars.BarCheckItem barCheckItemArchivAktiv;
        /// <summary>
        /// AlertControl shows small pop-up alert windows on the screen, separate from the form.
        /// </summary>
        private DevExpress.XtraBars.Alerter.AlertControl alertControlForMessage;
        private DevExpress.XtraBars.BarButtonItem barButtonItemFeedback;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAufgaben;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAufgabenStatus;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAufgabenGruppe;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAuftragsbrett;
        private DevExpress.XtraBars.BarLargeButtonItem barItemAktiveErinnerungen;
        private DevExpress.Utils.VisualEffects.AdornerUIManager adornerUIManager1;
        /// <summary>
        /// A DocumentManager with a TabbedView shows hosted child forms as tabs inside the main
        /// window.
        /// </summary>
        private DevExpress.XtraBars.Docking2010.DocumentManager documentManager1;
        private DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedView tabbedView1;
        /// <summary>
        /// DockManager manages dock panels that can be attached to the form's edges or float.
        /// </summary>
        private DevExpress.XtraBars.Docking.DockManager dockManager1;
        /// <summary>
        /// A DevExpress popup menu that can be shown on demand, for example from a bar item.
        /// </summary>
        private DevExpress.XtraBars.PopupMenu popupMenuAktiveErinnerung;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAufragsübersichtAnsicht;
        private BarLargeButtonItem barLargeButtonItemGeöffneteFenster;
        private BarButtonItem barButtonItemHilfeAssistent;
        private BarLargeButtonItem barLargeButtonItemAuskunft;
        private BarLargeButtonItem barLargeButtonItemFlurstücksinfo;
        private BarButtonItem barButtonItemHotline;
        private BarLargeButtonItem barButtonItemAlleFensterAndocken;
        private BarEditItem barEditItemLogo;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEditLogo;
    }
}
