/*
 * Declares the state of the main application window: designer-managed menu and toolbar items,
 * flags for the bar layout, controllers created on demand through Lazy wrappers, and static fields
 * (gbform, DBInfo, splashForm, the cached settings and rights) that other code reaches without
 * holding a form instance. Most static user properties hold no data of their own; they read and
 * write GBForm.GEObüroParameter, so every caller sees one shared set of values. The meineRechte
 * property is the only member here with real logic. It caches a rights configuration for five
 * minutes and refreshes it through getRechteKonfig. When a refresh changes what the order filter
 * combobox depends on, it makes that combobox raise its selection event again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Alerter;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.BL;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.BL.Drucken;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms.Initializer;
using VELVORA.GEObüro.IO;
using NLog;

namespace VELVORA.GEObüro.Windows.Forms
{
    public partial class GEObüroMain : GEObüroIconForm, IExecutor, IExecutable, IFirmaSelection, IApplicationUIController, ISettingsUI
    {
        #region Fields

        /// <summary>
        /// Print controller used by this form; druckControllerInstance further down offers the same
        /// type through a Lazy, so construction can be deferred until first use.
        /// </summary>
        private DruckController druckController;

        /// <summary>
        /// Public static database info, shared by every form instance and reachable from any class
        /// without a reference to the main window.
        /// </summary>
        public static VELVORA.GEObüro.Data.OleDb.DatenbankInfo DBInfo;

        // das GEObüroMain Objekt globalen Verfügbar machen:
        public static GEObüroMain gbform;

        /// <summary>
        /// Cached application settings; LoadingGBEinstellungen reports true for as long as this
        /// field is null, so a null here means the settings are still being loaded.
        /// </summary>
        private static VELVORA.GEObüro.Parameter.GEObüroEinstellungen gbEinstellungen;

        ///<summary>DateTime bis zu dem sich der Eintrag gbEinstellung aktuell befindet</summary>
        private static DateTime gbEinstellungenTimeout;

        /// <summary>
        /// Component container the designer uses to own non-visual components such as the tooltip
        /// controller and image collections.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Expiry time for the cached rights in _meineRechte; its default value of
        /// DateTime.MinValue is already in the past, so the first read of meineRechte always
        /// reloads.
        /// </summary>
        private static DateTime rechteTimeout;

        /// <summary>
        /// Configuration modules that can be loaded at runtime; kept as an array so they can be
        /// walked in order once they are loaded.
        /// </summary>
        private VELVORA.GEObüro.PlugIns.ILoadableKonfiguration[] konfigurationsModule;

        /// <summary>
        /// Layout flags for the menu bars: show item captions, use large icons, open quick access
        /// as its own form, show text on bookmark buttons. ShowTextInBookmarks wraps the last one.
        /// </summary>
        private bool barCaptionsVisible;
        private bool largeBarIcons;
        private bool startSchnellzugriffAsForm;
        private bool showTextInBookmarks;
        /// <summary>
        /// Helper that switches bar items between large and small icons, used together with
        /// largeBarIcons.
        /// </summary>
        private BarItemLargeIconsChanger barItemlargeIconsChanger;
        /// <summary>
        /// User communicator created lazily, so it is only built when a message first has to be
        /// shown.
        /// </summary>
        private Lazy<IUserCommunicator> userCommunicator;

        /// <summary>
        /// Handle of a calendar process started automatically, kept so the form can reach that
        /// process again later.
        /// </summary>
        private Process terminkalenderAutostartProcess;

        /// <summary>
        /// Wrapper around the company filter editor in the toolbar.
        /// </summary>
        private VELVORA.GEObüro.Windows.Forms.Controls.FirmaFilterEditWrapper firmaFilterCombobox;

        /// <summary>
        /// Untyped storage for settings values; callers must know the meaning and order of each
        /// slot.
        /// </summary>
        private object[] settingStorage;
        /// <summary>
        /// Public ID used as the default target of a menu click.
        /// </summary>
        public string MenuClickDefaultID;
        private KostenordnungsManager kostenordnungsManager;

        /// <summary>
        /// Referenz auf den aktuell zuständigen SplashScreen
        /// </summary>
        public static ISplashScreen splashForm;

        /// <summary>
        /// Belegung der Konstanten "GBGreenColor" im Optionen-Dialog
        /// </summary>
        public static Color GBGreenColor;

        /// <summary>
        /// Lazy holder for a DruckController; the instance is created on first access to Value and
        /// reused after that.
        /// </summary>
        private Lazy<DruckController> druckControllerInstance;

        /// <summary>
        /// Dieses LayoutVersion-Version muss hochdimensioniert werden bei Änderungen
        /// im GEObüro-Layout und dem Hinzufügen von neuen Menü-Einträgen.
        /// Nur dann werden die gespeicherten Optionen neu geladen.
        /// </summary>
        private const int updateMenuItemsDuringSetSettingsWithLayoutVersion = 11;
        /// <summary>
        /// Set when windows are to be reopened from the stored settings.
        /// </summary>
        private bool openWindowsFromSettings;
        /// <summary>
        /// Quick-access form, kept so it can be reused instead of opened again.
        /// </summary>
        private SchnellzugriffForm schnellzugriffForm;

        /// <summary>
        /// Ergebnis der Lizenzabfrage einmalig speichern.
        /// </summary>
        private static bool? noValidLizenz;

        /// <summary>
        /// Zeigt an, ob nach den Lizenzänderungen die Menüs aktualisiert worden sind.
        /// </summary>
        private bool processingNoLizenzFound;

        /// <summary>
        /// Static factory for rights configurations, shared by all instances.
        /// </summary>
        private static VELVORA.GEObüro.Data.RechtekonfigurationsFactory rechtekonfigurationsFactory;

        /// <summary>
        /// NLog logger named after this class, created once per type because it is static and
        /// readonly.
        /// </summary>
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Per-Windows-user histories of addresses and orders, stored as untyped arrays and shared
        /// statically.
        /// </summary>
        private static object[] adressHistorieWindowsUser;
        private static object[] auftragHistorieWindowsUser;

        /// <summary>
        /// Nullable so that "no ID determined yet" stays apart from any real ID, including 0.
        /// </summary>
        private static int? windowsUserId;

        /// <summary>
        /// Lifecycle flags for form loading, configuration loading and module loading; they let
        /// later steps check what has already run.
        /// </summary>
        private bool loaded;

        private bool loadedKonfiguration;

        private bool moduleLoaded;

        /// <summary>
        /// Bookmark repository created on first use.
        /// </summary>
        private Lazy<VELVORA.GEObüro.Data.Models.BookmarkRepository> bookmarkRepository;

        #region Menübuttons/-einträge

        /// <summary>
        /// Designer-generated menu and toolbar items follow. The public ones are touched directly
        /// by other classes, such as child windows enabling Save, Delete or Print, so renaming or
        /// narrowing them breaks those callers.
        /// </summary>
        public VELVORA.Core.Forms.LargeButtonBarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.Bar bar2;
        private DevExpress.XtraBars.BarSubItem barSubItemGEObüro;
        public DevExpress.XtraBars.BarSubItem barSubItemBearbeiten;
        private DevExpress.XtraBars.BarSubItem barSubItemAuftrag;
        private DevExpress.XtraBars.BarSubItem barSubItemAdresse;
        private DevExpress.XtraBars.BarSubItem barSubItemVorgang;
        private DevExpress.XtraBars.BarSubItem barSubItemTagebuch;
        private DevExpress.XtraBars.BarSubItem barSubItemRechnung;
        private DevExpress.XtraBars.BarSubItem barSubItemExtras;
        private DevExpress.XtraBars.BarSubItem barSubItemFenster;
        private DevExpress.XtraBars.BarSubItem barSubItemHilfe;
        /// <summary>
        /// Back and forward navigation buttons are public so other windows can enable or disable
        /// them as history changes.
        /// </summary>
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemZurück;
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemVorwärts;
        public DevExpress.XtraBars.BarSubItem barSubItemDrucken;
        private DevExpress.XtraBars.BarSubItem barSubItemImport;
        private DevExpress.XtraBars.BarSubItem barSubItemExport;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemBenutzer;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemBeenden;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemDruckauftragEdieren;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemDruckenNächstesDokument;
        /// <summary>
        /// Check item rather than a button, so it holds an on or off state for immediate printing.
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
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemNeu;
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemAktualisieren;
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemSpeichern;
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemLöschen;
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemVerschmelzen;
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemDokumentvorschau;
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemDokumentErzeugen;
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemAusschneiden;
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemKopieren;
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemEinfügen;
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
        /// <summary>
        /// Lists the open MDI child windows as menu entries and keeps that list up to date as
        /// windows open and close.
        /// </summary>
        private DevExpress.XtraBars.BarMdiChildrenListItem barMdiChildrenListItem1;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemHilfe;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemÜberGEObüro;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemSuportinfo;
        public DevExpress.XtraBars.BarAndDockingController barAndDockingController1;
        /// <summary>
        /// Edit items hosted in the bar; each one shows its value through the repository item
        /// declared next to it.
        /// </summary>
        private DevExpress.XtraBars.BarEditItem barEditItemAuftragsfilter;
        private RepositoryItemImageComboBox repositoryItemImageComboBox1;
        /// <summary>
        /// Extender that attaches extra behaviour to bar items; public so other windows can use it.
        /// </summary>
        public VELVORA.GEObüro.Windows.Forms.Controls.BarItemExtender barItemExtender;
        private RepositoryItemImageComboBox repositoryItemImageComboBox2;
        private DevExpress.XtraBars.BarEditItem barEditItemFirma;
        private RepositoryItemImageComboBox repositoryItemImageComboBox3;
        private DevExpress.XtraBars.BarEditItem barEditItemDruckjobs;
        private RepositoryItemImageComboBox repositoryItemImageComboBox4;
        public DevExpress.XtraBars.BarSubItem barSubItemTechnischeDaten;
        public DevExpress.XtraBars.BarSubItem barSubItemStatistik;
        /// <summary>
        /// Extender that ties bar items to the license controller, so module availability can
        /// change the menus.
        /// </summary>
        public VELVORA.GEObüro.Windows.Forms.Components.BarItemLizenzControllerExtender modulExtender;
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
        /// Second public bar and docking controller next to barAndDockingController1; both can be
        /// reached from outside.
        /// </summary>
        public DevExpress.XtraBars.BarAndDockingController dockingController;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemEinsatzplanung;
        public DevExpress.XtraBars.BarSubItem barSubItemPlanung;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemSucheTermin;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItemUpdateSuche;
        /// <summary>
        /// Tabbed MDI manager that shows child windows as tabs instead of free-floating windows.
        /// </summary>
        private DevExpress.XtraTabbedMdi.XtraTabbedMdiManager xtraTabbedMdiManager1;
        private DevExpress.XtraBars.BarLargeButtonItem barButtonItem1;
        private BarSubItem barSubItemSkin;

        private BarLargeButtonItem barButtonItemStundensatz;
        private BarButtonItem barButtonItemHonorartafel;

        private BarLargeButtonItem barLargeButtonBankkennzeichen;
        private BarButtonItem barButtonItemOutlookTerminSync;
        /// <summary>
        /// Quick-start text field in the bar, edited through repositoryItemTextEdit1.
        /// </summary>
        private BarEditItem barEditItemSchnellStart;
        private RepositoryItemTextEdit repositoryItemTextEdit1;

        /// <summary>
        /// Separate bar that holds the bookmark buttons.
        /// </summary>
        private DevExpress.XtraBars.Bar barBookmarks;

        /// <summary>
        /// Popup container with a memo, a delete button and a priority spin editor, arranged by
        /// layoutControl1; the bookmark field names point to bookmark editing.
        /// </summary>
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
        private BarLargeButtonItem barLargeButtonItemLizenzAktualisieren;
        public DevExpress.XtraBars.BarLargeButtonItem barButtonItemDokumentDrucken;
        private DevExpress.XtraBars.BarButtonItem barButtonItemProcessMonitor;

        private DevExpress.XtraBars.BarButtonItem barButtonItemMailSysteminformation;
        private BarButtonItem barButtonItemSystemanalyse;
        /// <summary>
        /// Shared 32x32 and 16x16 image collections, public so other forms can reuse the same
        /// icons.
        /// </summary>
        public DevExpress.Utils.ImageCollection imageCollection32_32;
        public DevExpress.Utils.ImageCollection imageCollection16_16;
        private BarLargeButtonItem barLargeButtonItemAmt;
        private DevExpress.XtraBars.BarButtonItem barButtonItemStartseite;
        private BarLargeButtonItem barLargeButtonItemSchnellzugriff;
        private DevExpress.XtraBars.BarButtonItem barButtonItemDokumentBemerkung;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAnleitung;
        private DevExpress.XtraBars.BarButtonItem barButtonItemNamenszusatz;
        /// <summary>
        /// Taskbar assistant with jump-list categories and tasks for new orders and new addresses,
        /// shown by Windows when the taskbar button is right-clicked.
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
        /// Background worker for the document monitor, so polling runs off the UI thread; its
        /// interval is DokumentenMonitorMillisecondsInterval.
        /// </summary>
        private BackgroundWorker backgroundWorkerDokumentMonitor;
        #endregion

        #endregion

        /// <summary>
        /// Raised to tell subscribers that the configuration has changed.
        /// </summary>
        public event KonfigurationsAenderungEvent KonfigurationsAenderung;

        /// <summary>
        /// Liefert die MitarbeiterID des zur Zeit angemeldeten Benutzers.
        /// </summary>
        public static int MitarbeiterID
        {
            // Static property with no field of its own: reads and writes go straight to
            // GBForm.GEObüroParameter, so a value set here is seen by every reader of that
            // parameter object.
            get { return GBForm.GEObüroParameter.MitarbeiterID; }
            set { GBForm.GEObüroParameter.MitarbeiterID = value; }
        }

        /// <summary>
        /// Company of the logged-in employee, forwarded to the shared parameter object.
        /// </summary>
        public static int MitarbeiterFirma
        {
            // Like MitarbeiterID, no local copy exists; changes made elsewhere to GEObüroParameter
            // show up here at once.
            get { return GBForm.GEObüroParameter.MitarbeiterFirma; }
            set { GBForm.GEObüroParameter.MitarbeiterFirma = value; }
        }

        public static string AbteilungsMitarbeiter
        {
            // Forwards the department employees string to the shared parameter object.
            get { return GBForm.GEObüroParameter.AbteilungsMitarbeiter; }
            set { GBForm.GEObüroParameter.AbteilungsMitarbeiter = value; }
        }

        /// <summary>
        /// Liefert den Namen des aktuell im GEObüro angemeldeten Benutzers.
        /// </summary>
        public static string MitarbeiterName
        {
            // Forwards to GEObüroParameter.MitarbeiterName.
            get { return GBForm.GEObüroParameter.MitarbeiterName; }
            set { GBForm.GEObüroParameter.MitarbeiterName = value; }
        }

        /// <summary>
        /// Liefert den Namen des aktuell im GEObüro angemeldeten Benutzers.
        /// </summary>
        public static string UserName
        {
            // Forwards to GEObüroParameter.UserName, a separate value from MitarbeiterName even
            // though both share the same summary text.
            get { return GBForm.GEObüroParameter.UserName; }
            set { GBForm.GEObüroParameter.UserName = value; }
        }

        /// <summary>
        /// Liefert oder setzt die eindeutige ID des PC's, auf dem das GEObüro ausgeführt wird.
        /// </summary>
        public static int ComputerID
        {
            // Computer ID, kept only in the shared parameter object.
            get { return GBForm.GEObüroParameter.ComputerID; }
            set { GBForm.GEObüroParameter.ComputerID = value; }
        }

        public static VELVORA.GEObüro.Contracts.StartModi StartModus
        {
            // Read-only here: the start mode can be read through this form but not changed.
            get { return GBForm.GEObüroParameter.StartModus; }
        }

        #region GEObüroBookmarks
        /// <summary>
        /// Instance flag set once the form has started.
        /// </summary>
        private bool IsStarted = false;
        /// <summary>
        /// The getter prefers the bookmark toolbar initializer's ShowText once that initializer
        /// exists and falls back to the field before then. The setter always writes the field and
        /// also passes the value on when an initializer exists. A value set early therefore
        /// survives until the initializer is created, as long as the field is copied to it at that
        /// point.
        /// </summary>
        private bool ShowTextInBookmarks { get { return bookmarkToolBarInitializer?.ShowText ?? showTextInBookmarks; } set { showTextInBookmarks = value; if (bookmarkToolBarInitializer != null) bookmarkToolBarInitializer.ShowText = value; } }

        #endregion GEObüroBookmarks

        public string GridFont
        {
            // Instance property that still forwards to the shared parameter object, so a font set
            // through one form applies to all readers.
            get { return GBForm.GEObüroParameter.GridFont; }
            set { GBForm.GEObüroParameter.GridFont = value; }
        }

        #region Terminkalender
        /// <summary>
        /// Configuration of the appointment calendar.
        /// </summary>
        private VELVORA.Terminkalender.Forms.TerminKalenderKonfiguration terminKalenderKonfiguration;
        #endregion Terminkalender

        #region KpComponent
        /// <summary>
        /// Window message IDs and a command ID used to talk to an external component. They must
        /// match the values that component sends, so do not change them on their own.
        /// </summary>
        private const int MSG_SET_EMAIL = 1632;
        private const int ID_EDIT_PASTE = 57637;
        private const int MSG_FILE_TO_PRINTQ = 1600;
        private const int MSG_MAIL_SENT = 1648;
        #endregion KpComponent

        #region GEOgraf
        /// <summary>
        /// Standard Win32 WM_COPYDATA message number (0x4A), which processes use to send a block of
        /// data to this window.
        /// </summary>
        public const int WM_COPYDATA = 74;

        /// <summary>
        /// Context menu for user settings.
        /// </summary>
        private ContextMenu benutzerEinstellungenMenu;

        /// <summary>
        /// Message IDs used in the exchange with GEOgraf. They must match the numbers the other
        /// program sends or expects.
        /// </summary>
        private const int MSG_GG_OpenAuftragID = 1568;
        private const int MSG_GG_SaveDokumente = 1569;
        private const int MSG_GG_TellAuftragID = 1568;
        private const int MSG_NAVIGATE = 1584;
        private const int MSG_PRINTJOB_PROCESSED = 1570;
        #endregion GEOgraf

        #region Dokumentenmonitor
        /// <summary>
        /// Static and writable, so the polling interval can be changed at runtime; it starts at the
        /// default constant, giving 2000 ms, a poll every two seconds.
        /// </summary>
        public static int DokumentenMonitorMillisecondsInterval = DefaultDokumentenMonitorMillisecondsInterval;
        /// <summary>
        /// Default document monitor interval in milliseconds; being const, its value is compiled
        /// into every place that uses it.
        /// </summary>
        public const int DefaultDokumentenMonitorMillisecondsInterval = 2000;
        #endregion Dokumentenmonitor


        #region MenueErstellung
        /// <summary>
        /// Win32 menu flags for InsertMenu: MF_BYPOSITION makes uPosition a zero-based index
        /// instead of a command ID, and MF_POPUP marks the new item as opening a submenu.
        /// </summary>
        private const int MF_BYPOSITION = 0x00000400;
        private const int MF_POPUP = 0x00000010;
        /// <summary>
        /// Builds the bookmark toolbar; ShowTextInBookmarks checks it for null, because it may not
        /// exist yet.
        /// </summary>
        private VELVORA.GEObüro.Forms.Initializer.BookmarkToolBarInitializer bookmarkToolBarInitializer;

        //
        // Menu flags for Add/Check/EnableMenuItem()
        //
        private const int MF_SEPARATOR = 0x00000800;

        #region DestroyMenu
        /// <summary>
        /// P/Invoke of user32 InsertMenu, which inserts an item into the menu given by hMenu. It
        /// returns false on failure, and the return value is the only sign of an error.
        /// </summary>
        [DllImport("user32", CallingConvention = CallingConvention.StdCall)]
        private static extern bool InsertMenu(IntPtr hMenu, int uPosition, int uFlags, IntPtr uIDNewItem, string lpNewItem);

        /// <summary>
        /// P/Invoke of user32 GetSystemMenu: with bRevert false it returns a handle to the window's
        /// system menu that can be changed, for example with InsertMenu; with true it resets the
        /// menu to the default.
        /// </summary>
        [DllImport("user32.dll", CallingConvention = CallingConvention.StdCall)]
        private static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
        #endregion DestroyMenu
        #endregion MenueErstellung

        /// <summary>
        /// Name keys for the two kinds of bar buttons, so code can tell bookmark buttons from task
        /// buttons by name.
        /// </summary>
        private const string STR_ButtonBookmark = "buttonBookmark";
        private const string STR_ButtonTask = "buttonTask";

        /// <summary>
        /// Set once something has been appended, so the step is not repeated.
        /// </summary>
        private bool appended = false;
        /// <summary>
        /// Repository used by the document monitor to read its data tables.
        /// </summary>
        private VELVORA.Core.Data.DataTableRepository dokumentMonitorRepository;
        /// <summary>
        /// Controller that handles the end of document editing, working together with the document
        /// monitor.
        /// </summary>
        private VELVORA.GEObüro.Dokumente.Controller.DokumentBearbeitungsEndeController dokumentBearbeitungsEndeController;
        /// <summary>
        /// Monitors reminders.
        /// </summary>
        private VELVORA.GEObüro.Erinnerungen.ErinnerungenMonitor erinnerungenMonitor;


        private static int? esz;
        /// <summary>
        /// Readonly, so it can only be set in a constructor or initializer; the Lazy delays
        /// building the process message manager until first use.
        /// </summary>
        private readonly Lazy<IProcessMessageManager> processMessageManagerFactory;
        /// <summary>
        /// Monitors process messages from the manager created above.
        /// </summary>
        private ProcessMessageMonitor processMessageMonitor;
        /// <summary>
        /// Builds the skin menu in barSubItemSkin.
        /// </summary>
        private SkinMenuInitializer skinMenuManager;
        /// <summary>
        /// The four dock controls that sit on the edges of the form and hold the docked bars.
        /// </summary>
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAbgabeart;
        private DevExpress.XtraBars.BarButtonItem barButtonItemBuchungsÜbersicht;
        private DevExpress.XtraBars.BarButtonItem barButtonItemLizenzbestimmungen;
        private DevExpress.XtraBars.BarButtonItem barButtonItemKostatWeb;
        /// <summary>
        /// Picture editor used as the background of the main window area.
        /// </summary>
        private DevExpress.XtraEditors.PictureEdit pictureEditBackground;
        /// <summary>
        /// Check item for the on or off state of the archive.
        /// </summary>
        private DevExpress.XtraBars.BarCheckItem barCheckItemArchivAktiv;
        /// <summary>
        /// Alert control for pop-up messages.
        /// </summary>
        private DevExpress.XtraBars.Alerter.AlertControl alertControlForMessage;
        private DevExpress.XtraBars.BarButtonItem barButtonItemFeedback;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAufgaben;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAufgabenStatus;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAufgabenGruppe;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAuftragsbrett;

        /// <summary>
        /// Bar item for active reminders; popupMenuAktiveErinnerung holds its drop-down entries,
        /// and adornerUIManager1 can draw adorners on it.
        /// </summary>
        private DevExpress.XtraBars.BarLargeButtonItem barItemAktiveErinnerungen;
        private DevExpress.Utils.VisualEffects.AdornerUIManager adornerUIManager1;
        private DevExpress.XtraBars.PopupMenu popupMenuAktiveErinnerung;
        private DevExpress.XtraBars.BarButtonItem barButtonItemAufragsübersichtAnsicht;
        private DevExpress.XtraBars.BarButtonItem barButtonItemHotline;

        /// <summary>
        /// Benutzerrechte für das aktuelle Programm-Fenster (Dialog).
        /// </summary>
        public static VELVORA.GEObüro.Windows.Forms.Controls.GBRechtegruppe.Rechtekonfiguration meineRechte
        {
            // Lazily refreshed cache. Example: a first read at 10:00 finds _meineRechte null,
            // reloads, and sets the expiry to 10:05. A read at 10:03 returns the cached object. A
            // read at 10:06 reloads again.
            get
            {
                // Reloads when the expiry has passed or nothing is cached yet; the null check
                // makes any read after a failed first load try again.
                if ((rechteTimeout < System.DateTime.Now) || (_meineRechte == null))
                {
                    // The expiry moves forward before loading. If getRechteKonfig throws, an
                    // already cached object stays in place for another five minutes, while a null
                    // cache is retried on the next read.
                    rechteTimeout = System.DateTime.Now.AddMinutes(5);
                    // Keeps the previous rights so the combobox can compare old and new.
                    var oldMeineRechte = _meineRechte;
                    _meineRechte = getRechteKonfig();
                    if (
                        gbform?.AuftragFilterCombobox.ShouldRaiseSelectedIndexChanged(oldMeineRechte,
                            _meineRechte) == true)
                    {
                        // Raises the selection event again so the order filter is rebuilt under
                        // the new rights.
                        gbform.AuftragFilterCombobox.RaiseSelectedIndexChanged();
                    }
                }

                // Returns the cached rights; within the five-minute window this is the same object
                // for every caller.
                return _meineRechte;
            }
        }

        /// <summary>
        /// Liefert das aktuelle temporäre Verzeichnis.
        /// </summary>
        public static string TempVerzeichnis
        {
            // Temporary directory, read from the shared parameter object.
            get { return GBForm.GEObüroParameter.TempVerzeichnis; }
        }

        /// <summary>
        /// Liefert einen eindeutigen temporären Dateinamen
        /// </summary>
        /// <returns></returns>
        public static string GetTempFileNameWithoutExtension()
        {
            // Leaves creating the name entirely to the shared parameter object; this method adds
            // nothing.
            return GBForm.GEObüroParameter.GetTempFileNameWithoutExtension();
        }

        public static bool LoadingGBEinstellungen
        {
            // True while the static settings cache is still null, meaning the settings have not
            // been loaded or the cache has been cleared.
            get { return gbEinstellungen == null; }
        }
    }
}
