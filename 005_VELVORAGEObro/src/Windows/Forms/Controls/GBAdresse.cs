/*
 * Holds the state and preset logic of an address editing control built on ZusammenfassungGBObjekt.
 * It combines a large set of DevExpress layout items, editors, dock panels and a contact-data grid
 * with the code that reads and writes its settings and fills in preset values. Presets arrive
 * through SetColumn. The five communication keys (telefon, fax, handy, email, web) go to the
 * contact-data view model as typed entries, and every other key is written straight into the
 * DataRowView held by _bm.Current. GetKommunikationsTyp maps those keys to Kommunikationstyp
 * values, and AddToAdressKommunikationsListe wraps them in a KontaktdatenParameter and runs the
 * view model's add command. Settings are produced from and pushed back into the child controls on
 * each access, except that assignments made in the designer are dropped.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils.Behaviors;
using DevExpress.Utils.DragDrop;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraRichEdit;
using VELVORA.Core.BL;
using VELVORA.Core.Collections;
using VELVORA.Core.Commands;
using VELVORA.Core.Constants;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Settings;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Behaviors;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Editors;
using VELVORA.Core.Forms.NLog;
using VELVORA.GEObüro.Adresse;
using VELVORA.GEObüro.Adresse.Auftrag;
using VELVORA.GEObüro.Adresse.Kontaktdaten;
using VELVORA.GEObüro.Adresse.Kontaktdaten.Dal;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Editors;
using VELVORA.GEObüro.Forms.Settings;
using VELVORA.GEObüro.Net;
using VELVORA.GEObüro.Phone;
using VELVORA.GEObüro.XtraGrid;
using NLog;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public partial class GBAdresse : ZusammenfassungGBObjekt, ISettingItemGenerator, IPresetAdresse, IKonfigurierbarerDialog
    {
        /// <summary>
        /// Source of the ExceptControls list exposed through ISettingItemGenerator; it must be
        /// assigned before that property is read, otherwise the read throws NullReferenceException.
        /// </summary>
        private ControlPathProviderGenerator controlPathProviderGenerator;
        /// <summary>
        /// View model whose AddKommunikationsDatenCommand receives communication presets; it must
        /// be set before SetColumn is called with telefon, fax, handy, email or web and a non-null
        /// value.
        /// </summary>
        private KontaktdatenViewModel kontaktdatenViewModel;

        #region Felder

        #region Const

        public const string ClipboardTableName = "Adresse";

        private const int NewAdresseID = -1;

        #endregion

        #region Static

        /// <summary>
        /// Static, so a single ImageList reference is shared by every GBAdresse instance; assigning
        /// it through one instance changes it for all of them.
        /// </summary>
        public static ImageList ImgList;

        #endregion

        private GBGoogleMapManager googleMap;
        private GBDateTimePicker GebDatum;
        private readonly GBZugriffsrecht zugriffsrechtAdresse;
        private GBPanel panel1;
        private Dictionary<object, Action> dictPageSelection;


        /// <summary>
        /// Each Lazy wrapper postpones building its sub-list control until its Value is first read,
        /// so a control nobody asks for is never created; being readonly, these can only be
        /// assigned in a constructor or field initializer.
        /// </summary>
        private readonly Lazy<GBVorgangsliste> createVorgangsliste;
        private readonly Lazy<GBAdresseAdressliste> createAdressliste;
        private readonly Lazy<GBGemarkungsliste> createGemarkungsliste;
        private readonly Lazy<GBUmsätze> createUmsätze;
        private readonly Lazy<GBAdresseAuftrag> createAdresseAuftrag;

        private GBGroupBox groupInfo;
        private GBTextBox AnzRechnungen;
        private GBTextBox AnzAufträge;
        private ContextMenu contextMenu1;
        private MenuItem menuPLZAutomatik;
        private DockManager dockManager;
        private XtraUserControl panel2;
        private ControlContainer controlContainer1;
        private DockPanel dockPanelInfos;
        private ControlContainer controlContainer2;
        private GBCheckBox dauernd;
        private GBCheckBox Archiviert;
        private DockPanel dockPanelNotizen;
        private ControlContainer controlContainer3;
        private GBRtfTextBox Notizen;
        private GoogleDropDownButton googleDropDownButton1;
        private PLZDropDownButton btnPLZCheck;
        private GBPanel panelControl3;
        private DockPanel dockPanelAdresseUserdaten;
        private ControlContainer controlContainer4;
        private GBAdresseUserdaten AdresseUserdaten;
        private ContextMenuStrip contextMenuStripPlzCheck;
        private ToolStripMenuItem pLZAutomatikToolStripMenuItem;
        private PLZDropDownButton btnPostfachPLZ;
        private DockPanel panelContainer1;
        private DockPanelKeyboardNavigator dockPanelKeyboardNavigator1;
        private GBButton buttonIban;
        private GBDateTimePicker SepaSignature;
        private ControlPathProvider controlPathProvider1;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private TabbedControlGroup tab;
        private LayoutControlGroup Extras;
        private LayoutControlGroup Adresse;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlGroup Vorgang;
        private LayoutControlGroup AuftragAdresse;
        private LayoutControlGroup AdresseAdressliste;
        private LayoutControlGroup AuftragGemarkung;
        private LayoutControlGroup Umsätze;
        private LayoutControl layoutControl4;
        private LayoutControlGroup layoutControlGroup4;
        private LayoutControl layoutControl2;
        private LayoutControlGroup layoutControlGroup2;
        private LayoutControlItem layoutControlItem15;
        private LayoutControlItem layoutControlItem16;
        private LayoutControl layoutControl3;
        private LayoutControlGroup layoutControlGroup3;
        private LayoutControlItem layoutControlItem22;
        private LayoutControlItem layoutControlItem23;
        private EmptySpaceItem emptySpaceItem2;
        private LayoutControlItem layoutControlItem42;
        private LayoutControlItem layoutControlItem44;
        private LayoutControlItem layoutControlItem45;
        private LayoutControlItem layoutControlItem51;
        private LayoutControlGroup layoutControlGroupPerson2;
        private LayoutControlGroup layoutControlGroupOrt;
        private LayoutControlGroup layoutControlGroupLand;
        private LayoutControlGroup layoutControlGroupPostfach;
        private LayoutControlGroup layoutControlGroupPerson;
        private GBCheckBox gbCheckBox1;
        private LayoutControlItem layoutControlItemZusammenfassung;
        private EmptySpaceItem emptySpaceItem5;
        private GBCheckBox B2B;
        private CheckButton checkButtonPostfach;
        private CheckButton checkButtonLand;
        private CheckButton checkButtonFunktion;
        private CheckButton checkButtonAbteilung;
        private CheckButton checkButtonPerson2;
        private CheckButton checkButtonFirma;
        private CheckButton checkButtonAnrede;
        private LayoutControlGroup layoutControlGroup6;
        private LayoutControlItem layoutControlItemAnredeCheck;
        private LayoutControlItem layoutControlItem25;
        private LayoutControlItem layoutControlItem26;
        private LayoutControlItem layoutControlItem27;
        private LayoutControlItem layoutControlItem28;
        private LayoutControlItem layoutControlItem34;
        private LayoutControlItem layoutControlItem39;
        private EmptySpaceItem emptySpaceItem7;
        private EmptySpaceItem emptySpaceItem8;
        private SimpleButton buttonTelefonbuchSuche;
        private LayoutControlItem layoutControlItem40;
        internal GBAdressTree adressTree;
        private EditorWrapperControl editorWrapperControlFunktion;
        private MemoEdit memoEditBriefanrede;
        private TextEdit textEditPostfachOrt;
        private TextEdit textEditPostfachPlz;
        private TextEdit textEditPostfach;
        private TextEdit textEditOrt;
        private TextEdit textEditPlz;
        private TextEdit textEditHausnr;
        private TextEdit textEditStraße;
        private ButtonEdit buttonEditNachname2;
        private TextEdit textEditVorname2;
        private ButtonEdit buttonEditNachname;
        private TextEdit textEditVorname;
        private TextEdit textEditAbteilung;
        private MemoEdit memoEditFirma;
        private TextEdit textEditAnrede;
        private TextEdit textEditKurzname;
        private LayoutControlItem layoutControlItem33;
        private LayoutControlItem layoutControlItem32;
        private LayoutControlItem layoutControlItem38;
        private LayoutControlItem layoutControlItem41;
        private LayoutControlItem layoutControlItem43;
        private LayoutControlItem layoutControlItem46;
        private LayoutControlItem layoutControlItem48;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem29;
        private LayoutControlItem layoutControlItemKurzname;
        private LayoutControlItem layoutControlItemAnrede;
        private LayoutControlItem layoutControlItemFirma;
        private LayoutControlItem layoutControlItemAbteilung;
        private LayoutControlGroup layoutControlGroupStraße;
        private LayoutControlItem layoutControlItem37;
        private LayoutControlItem layoutControlItemHausnr;
        private LayoutControlItem layoutControlItemBriefanrede;
        private EmptySpaceItem emptySpaceItem9;
        private LayoutControlItem layoutControlItemFunktion;
        private EditorWrapperControl editorWrapperControlTitel;
        private EditorWrapperControl editorWrapperControlVorlage;
        private LayoutControlItem layoutControlItemTitel;
        private LayoutControlItem layoutControlItemKonfiguration;
        private EditorWrapperControl editorWrapperControlTitel2;
        private LayoutControlItem layoutControlItem31;
        private EditorWrapperControl editorWrapperControlBundesland;
        private EditorWrapperControl editorWrapperControlLand;
        private EditorWrapperControl editorWrapperControlPAnrede2;
        private EditorWrapperControl editorWrapperControlPAnrede;
        private LayoutControlItem layoutControlItem30;
        private LayoutControlItem layoutControlItem35;
        private LayoutControlItem layoutControlItemBundesland;
        private LayoutControlItem layoutControlItem36;
        private TextEdit textEditKontoNummer;
        private MemoEdit memoEditBemerkung;
        private EditorWrapperControl editorWrapperControlBlz;
        private EditorWrapperControl editorWrapperControlKreditorenKonto;
        private EditorWrapperControl editorWrapperControlDebitorenKonto;
        private TextEdit textEdiKreditrahmen;
        private TextEdit textEditKundenNummer;
        private TextEdit textEditGeburtsOrt;
        private TextEdit textEditGeburtsName;
        private TextEdit Datum_geändert;
        private TextEdit Datum_angelegt;
        private TextEdit Datum_archiviert;
        private LayoutControlItem layoutControlItem10;
        private LayoutControlItem layoutControlItem17;
        private LayoutControlItem layoutControlItem18;
        private EditorWrapperControl editorWrapperControlBenutzerGeändert;
        private EditorWrapperControl editorWrapperControlBenutzerAngelegt;
        private LayoutControlItem layoutControlItem20;
        private LayoutControlItem layoutControlItem19;
        private EmptySpaceItem emptySpaceItem10;
        private TextEdit textEditZusatz;
        private LayoutControlItem layoutControlItemZusatz;
        private EditorWrapperControl editorWrapperControlStundensatz;
        private IUserCommunicator communicator;
        private SimpleButton simpleButtonAnonymisieren;
        private LayoutControlItem layoutControlItem49;
        private EditorWrapperControl editorWrapperControlAnonymisiertDurch;
        private TextEdit Datum_anonymisiert;
        private LayoutControlItem layoutControlItemAnonymisiertAm;
        private LayoutControlItem layoutControlItemAnonymisiertDurch;
        private DockPanel dockPanel1;
        private ControlContainer dockPanel1_Container;
        private LayoutControl layoutControl5;
        private CustomPropertyGridControl propertyGridControlXRechnung;
        private LayoutControlGroup Root;
        private LayoutControlItem layoutControlItem61;
        private LayoutControlItem layoutControlItem60;
        private DockPanel panelContainer2;
        private SplitterItem splitterItem1;
        private LayoutControl layoutControl6;
        private LayoutControlGroup layoutControlGroup12;
        private LayoutControlGroup layoutControlGroup5;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlGroup layoutControlGroup13;
        private LayoutControlItem layoutControlItem4;
        private LayoutControlItem layoutControlItem47;
        private LayoutControlItem layoutControlItem5;
        private LayoutControlGroup layoutControlGroup7;
        private LayoutControlItem layoutControlItem7;
        private LayoutControlItem layoutControlItem6;
        private LayoutControlItem layoutControlItem8;
        private LayoutControlItem layoutControlItem9;
        private LayoutControlGroup layoutControlGroup14;
        private LayoutControlItem layoutControlItem11;
        private LayoutControlItem layoutControlItem14;
        private LayoutControlItem layoutControlItem12;
        private LayoutControlGroup layoutControlGroup15;
        private LayoutControlItem layoutControlItem13;
        private LayoutControlItem layoutControlItem24;
        private LayoutControlGroup layoutControlGroup9;
        private LayoutControlItem layoutControlItem21;
        private PanelControl panelControl1;
        private EmptySpaceItem emptySpaceItem1;
        private LayoutControlItem layoutControlItem63;
        private EmptySpaceItem emptySpaceItem3;
        private DockPanel dockPanelKontaktdaten;
        private ControlContainer dockPanelKontaktdaten_Container;
        private LayoutControl layoutControl7;
        private LayoutControlGroup layoutControlGroup8;
        private ImageList imageListKommunikationTyp;
        private AutoGridColumnInitializer autoGridColumnInitializerKommunikation;
        private GridControl gridControlKontaktdaten;
        private GridView gridViewKontaktdaten;
        private GridColumn gridColumnKommunikationTyp;
        private GridColumn gridColumnKommunikationWert;
        private GridColumn gridColumnKommunikationHinweise;
        private GridColumn gridColumnKommunikationAdresse;
        private PopupMenu popupMenu1;
        private BarButtonItem barButtonItemTelephone;
        private BarButtonItem barButtonItemHandy;
        private BarButtonItem barButtonItemFax;
        private BarManager barManager1;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private BarButtonItem barButtonItemEmail;
        private BarButtonItem barButtonItemInternet;
        private BarButtonItem barButtonItemStandard;
        private BarButtonItem barButtonItemLöschen;
        private BehaviorManager behaviorManagerDragDrop;
        private DragDropEvents dragDropEventsKontaktdaten;
        private LayoutControlItem layoutControlItem50;
        private GridColumn gridColumnSortierung;

        private bool disposed;
        private string löschId;
        private Lazy<TabLogger> tabLogger;
        /// <summary>
        /// Like the sub-list wrappers, its factory runs only on the first read of Value, so the map
        /// service is not created while the control is merely being constructed.
        /// </summary>
        private readonly Lazy<IMapService> mapService;
        private Autofac.IContainer context;
        private AdresseController controller;
        private int? DefaultLandId;
        private int? DefaultBundeslandId;
        private int[] defaultKontaktdatenTypen;
        private GEObüroRepositoryItemAdapter repositoryAdapter;
        private PropertyGridDefaultValuesSettings defaultValuesFromERechnungsPropertyGrid;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Explicit interface implementation: the list is reachable only through an
        /// ISettingItemGenerator reference, not as a public member of GBAdresse, and each read goes
        /// to the generator at that moment.
        /// </summary>
        ArrayList ISettingItemGenerator.ExceptControls
        {
            get { return controlPathProviderGenerator.ExceptControls; }
        }

        /// <summary>
        /// Not backed by a field here: each read calls GetSettingsFromControls, and no cached value
        /// is kept in this property.
        /// </summary>
        public override object Settings
        {
            get => GetSettingsFromControls();
            set
            {
                // While the control is hosted in the designer the assigned value is discarded, so
                // child controls are never changed there; at run time SetSettingsToControls
                // applies it.
                if (DesignMode)
                    return;
                SetSettingsToControls(value);
            }
        }

        /// <summary>
        /// Write-only: there is no getter, so callers can switch the flag but not read it back
        /// through this property; the value lands in useClipBoard.
        /// </summary>
        public bool UseClipBoard
        {
            set => useClipBoard = value;
        }

        /// <summary>
        /// Initialized to a fresh AdresseViewModel so it is non-null until a caller assigns
        /// something else, null included.
        /// </summary>
        public AdresseViewModel ViewModel { get; set; } = new AdresseViewModel();

        #endregion

        #region Methoden

        #region IPresetAdresse

        /// <summary>
        /// Convenience overload that forwards with overwrite set to true, so any non-null wert
        /// replaces a value already in the row.
        /// </summary>
        public void SetColumn(string name, string wert, int sortierung = 0)
        {
            SetColumn(name, wert, true, sortierung);
        }

        /// <summary>
        /// Routes one preset value by key. The key is lowercased first, so "Fax", "FAX" and "fax"
        /// all take the communication branch, and name must therefore not be null. overwrite only
        /// matters for row columns: communication values are always added as new entries, and
        /// sortierung is only used in that branch.
        /// </summary>
        public void SetColumn(string name, string wert, bool overwrite, int sortierung = 0)
        {
            switch (name.ToLower())
            {
                case "telefon":
                case "fax":
                case "handy":
                case "email":
                case "web":
                    // The original name, not its lowercased form, is passed on;
                    // GetKommunikationsTyp lowercases it again, so the type still matches.
                    AddToAdressKommunikationsListe(name, wert, sortierung);
                    break;
                default:
                    // Any other key is treated as a column name: _bm.Current must be a DataRowView
                    // whose table contains a column called name for the indexers below to work.
                    var row = _bm.Current as DataRowView;

                    // A non-null value is written only when overwrite is true or the column
                    // currently holds DBNull; for example SetColumn(n, v, false) leaves an
                    // existing value untouched but fills an empty one.
                    if (wert != null)
                    {
                        if (overwrite || row[name] is DBNull)
                        {
                            // The column's MaxLength is passed to maxstring together with the
                            // value before it is stored; in ADO.NET MaxLength is -1 for a column
                            // with no length limit.
                            row[name] = maxstring(wert, row.Row.Table.Columns[name].MaxLength);
                        }
                    }

                    // A null value never clears a column. It only has an effect when the column
                    // still holds DBNull and does not allow nulls: then an empty string is stored,
                    // so the row no longer keeps DBNull in a column that rejects it.
                    if (wert == null && row[name] is DBNull && !row.Row.Table.Columns[name].AllowDBNull)
                    {
                        row[name] = string.Empty;
                    }
                    break;
            }
        }

        /// <summary>
        /// Adds one communication entry through the contact-data view model's command instead of
        /// writing to the data row, so these keys never touch _bm.Current.
        /// </summary>
        private void AddToAdressKommunikationsListe(string columnName, string wert, int sortierung)
        {
            // A null value adds nothing, matching the row branch where null never overwrites; an
            // empty string is not null and is still added.
            if (wert == null) return;
            // The parameter carries the type derived from the key, an empty string in the second
            // position, the value and the sort order; for example ("Handy", v, 2) yields a Handy
            // entry with sortierung 2.
            var kommunikationsParameter = new KontaktdatenParameter(GetKommunikationsTyp(columnName), string.Empty, wert, sortierung);
            Command.Execute(kontaktdatenViewModel.AddKommunikationsDatenCommand, kommunikationsParameter);
        }

        /// <summary>
        /// Maps a preset key to its Kommunikationstyp after lowercasing it: fax, handy and email
        /// get their own types, and web maps to URL.
        /// </summary>
        private Kommunikationstyp GetKommunikationsTyp(string columnName)
        {
            Kommunikationstyp kommunikationstyp;
            switch (columnName.ToLower())
            {
                case "fax":
                    kommunikationstyp = Kommunikationstyp.Fax;
                    break;
                case "handy":
                    kommunikationstyp = Kommunikationstyp.Handy;
                    break;
                case "email":
                    kommunikationstyp = Kommunikationstyp.Email;
                    break;
                case "web":
                    kommunikationstyp = Kommunikationstyp.URL;
                    break;
                // Every other key falls back to Telefon. From SetColumn only "telefon" reaches
                // this branch, but a direct call with an unrecognized key would also produce
                // Telefon rather than an error.
                default:
                    kommunikationstyp = Kommunikationstyp.Telefon;
                    break;
            }

            return kommunikationstyp;
        }


        #endregion


        #endregion
    }
}
