/*
 * Holds the state of the GBSuche search control, a GBControl that also implements IAuftragControl
 * and Core.Contracts.IExecutor. The state covers SuchenTabPage criteria pages inside the tabSuche
 * tab control, the result grid gridControlErgebnisse with its bar manager, a second grid for
 * Bearbeitungsstand, and readonly collaborators. The Settings property packs the view state into
 * an object array and unpacks it again. On read it first calls the bar and Bearbeitungsstand save
 * methods, then stores the name of DefaultFocusObject, the base settings, barsettingsDict and
 * bearbeitungsstandSettings in slots 0 to 3. On write it restores the slots present, finding the
 * focus control by name inside panel1, and passes slot 1 on to the base class.
 */
using DevExpress.Data.Filtering;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraTab;
using VELVORA.Core;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using VELVORA.Core.Forms.Initializer;
using VELVORA.Core.Forms.NLog;
using VELVORA.Core.Forms.Settings;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Suche.Controller;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows.Forms;
using static VELVORA.GEObüro.Parameter;
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Zusammenfassung für GBSuche.
    /// </summary>
    public partial class GBSuche : GBControl, IAuftragControl, Core.Contracts.IExecutor
    {
        #region Fields
        /// <summary>
        /// Persisted only by its Name through Settings, and restored by looking that name up among
        /// the controls of panel1, so a control outside panel1 or one renamed between save and
        /// restore cannot be resolved back from saved settings.
        /// </summary>
        public System.Windows.Forms.Control DefaultFocusObject;

        /// <summary>
        /// The fields from here on are controls and components of the form; input fields carry a
        /// prefix such as Auftrag_, Adresse_, Rechnung_, Tagebuch_, Dokument_ or Termin_, which
        /// groups them by the criteria page they belong to.
        /// </summary>
        private StatusBar status;
        private GBDoubleTextBox gbDoubleTextBox1;
        private GBDoubleTextBox gbDoubleTextBox2;
        private GBPanel panel3;
        private TextCompletionComboBox Abfragen;
        private GBLabel labelAbfragen;

        /// <summary>
        /// Criteria pages are SuchenTabPage instances, while tabErgebnis below is a plain
        /// XtraTabPage, so code that handles SuchenTabPage members does not cover the result page.
        /// </summary>
        private SuchenTabPage tabAuftrag_Kriterien;
        private SuchenTabPage tabAuftrag_Eigene;
        private SuchenTabPage tabAdresse_Kriterien;
        private SuchenTabPage tabRechnung_Kriterien;
        private SuchenTabPage tabTagebuch_Kriterien;
        private XtraTabPage tabErgebnis;
        private GBPanel panel1;
        private SuchenTabPage tabAuftrag_Bearbeitungsstand;

        private GBComboBoxAdresstyp Adresse_Adresstyp;
        private GBTextBox Adresse_Auftrag;
        private GBTextBox Adresse_Bemerkung;
        private GBGroupBox groupBox5;
        private GBComboBoxAuftrag Rechnung_Auftrag;
        private GBLabel gbLabel37;
        private GBLabel gbLabel38;
        private GBGroupBox groupBereiche;
        private GBIntegerTextBox Rechnung_bis;
        private GBIntegerTextBox Rechnung_von;
        private GBTextBox Rechnung_Buchungszeichen;
        private GBLabel gbLabel17;
        private GBLabel gbLabel35;
        private GBLabel gbLabel36;
        private GBLabel gbLabel31;
        private GBLabel gbLabel34;
        private GBLabel gbLabel33;
        private GBDateTimePicker Rechnung_Datum_Von;
        private GBDateTimePicker Rechnung_Datum_Bis;
        private GBLabel gbLabel32;
        private GBComboBoxAdresstyp Auftrag_Adresstyp;
        private GBTextBox Auftrag_Lage;
        private GBTextBox Auftrag_Flurstück;
        private GBTextBox Auftrag_Flur;
        private TypComboBox Auftrag_Gemeinde;
        private GBComboBoxGemarkung Auftrag_Gemarkung;
        private GBUmkreissuche Auftrag_Umkreissuche;
        private GBComboBoxAuftragsart Auftrag_Auftragsart;
        private GBTextBox Auftrag_Objekt;
        private GBTextBox Auftrag_Auftragsnummer;
        private GBComboBoxMitarbeiter Auftrag_Bearbeiter;
        private GBIntegerTextBox Auftrag_Rechnung;
        private GBTextBox Auftrag_Buchungszeichen;
        private GBTextBox Auftrag_Bemerkung;
        private GBCheckBox Adresse_nicht_automatisch;
        private GBCheckBox Adresse_archivierte_Adressen;
        private GBComboBoxAdressliste Adresse_Adressliste;
        private GBCheckBox Adresse_laufende_Adressen;
        private GBCheckBox Adresse_Unteradressen;
        private GBCheckBox Adresse_Hauptadressen;
        private GBDateTimePicker Adresse_UmsatzDatum_Von;
        private GBDateTimePicker Adresse_UmsatzDatum_Bis;
        private GBCurrencyTextBox Adresse_Umsatz_Bis;
        private GBCurrencyTextBox Adresse_Umsatz_Von;
        private GBTextBox Adresse_Telefon;
        private GBCheckBox Rechnung_private_Forderungen;
        private GBCheckBox Rechnung_nur_nicht_angerechnet;
        private GBCheckBox Rechnung_öffentliche_Forderungen;
        private GBCheckBox Rechnung_nur_Offene;
        private GBCurrencyTextBox Rechnung_Betrag_Bis;
        private GBCurrencyTextBox Rechnung_Betrag_Von;

        private SuchenTabPage tabSQL;
        private GBPanel panel2;
        private GBLabel gbLabel44;
        private GBMultiLineTextBox SQL_Statement;

        private GBComboBoxAdresse Auftrag_Adresse;
        private GBComboBoxAdresse Rechnung_Adresse;
        private GBTextBox Adresse_Suchkriterium;
        private GBCheckBox AdresseInklUnteradressen;
        /// <summary>
        /// DevExpress tab control; the SuchenTabPage and XtraTabPage fields above are the
        /// candidates for its pages.
        /// </summary>
        private XtraTabControl tabSuche;
        private ToolTip toolTip1;
        private GBPanel panel6;
        private GBPanel panel4;
        private GBPanel panel7;
        private GBPanel panel8;
        private GBPanel panel10;
        private GBGroupBox groupTätigkeit;
        private GBCheckBox Tagebuch_nichtauftragsbezogen;
        private GBCheckBox Tagebuch_auftragsbezogen;
        private GBTextBox Tagebuch_Bemerkung;
        private GBLabel gbLabel11;
        private GBLabel gbLabel21;
        private GBComboBoxUniversal Tagebuch_Tätigkeitsart;
        private GBLabel gbLabel19;
        private GBDateTimePicker Tagebuch_Datum_Von;
        private GBDateTimePicker Tagebuch_Datum_Bis;
        private GBLabel gbLabel20;
        private GBGroupBox groupMitarbeiter;
        private GBComboBoxUniversal Tagebuch_Mitarbeitergruppe;
        private GBComboBoxMitarbeiter Tagebuch_Mitarbeiter;
        private GBLabel gbLabel12;
        private GBLabel gbLabel18;
        private GBCheckBox checkBoxHauptaufträge;
        private GBCheckBox checkBoxAbschnitte;
        private GBTextBox Auftrag_Betreff;
        private GBCheckBox Tagebuch_nichtabgerechneteStunden;
        private GBCheckBox checkBoxUnteraufträge;
        private GBCheckBox checkBoxEinfacheSuche;
        private TypComboBox Tagebuch_Abteilung;
        private GBLabel gbLabel24;
        private SuchenTabPage tabMitarbeiter_Eigene;
        private GBPanel panel11;
        private GBIntegerTextBox Auftrag_Abschnittsnr;
        private GBTextBox Auftrag_Abschnittsbez;
        private GBComboBoxLagerort Auftrag_Lagerort;
        private GBDateTimePicker Adresse_AngelegtVon;
        private GBDateTimePicker Adresse_AngelegtBis;
        private SuchenTabPage tabAdresse_Eigene;
        private GBPanel panel12;
        private GBPanel panel9;
        private GBButton Auftrag_googleButton;
        private GBComboBoxKostenstelle Rechnung_Kostenstelle;
        private GBComboBoxKostenstelle Auftrag_Kostenstelle;
        private SuchenTabPage tabDokument_Kriterien;
        private GBGroupBox groupBoxDok;
        private GBTextBox Dokument_Name;
        private GBTextBox Dokument_Volltext;
        private GBLabel gbLabel55;
        private GBLabel gbLabel53;
        private GBDateTimePicker Dokument_VorgangVon;
        private GBDateTimePicker Dokument_VorgangBis;
        private GBLabel gbLabel54;
        private TypComboBox Auftrag_Kreis;
        private TypComboBox Auftrag_Land;
        private TypComboBox Auftrag_Bezirk;
        private TypComboBox Auftrag_Flurstücksinfo;
        private GBTextBox Dokument_Typ;
        private GBGroupBox groupBoxSonst;
        private GBComboBoxAuftrag Dokument_Auftrag;
        private GBLabel gbLabel61;
        private GBComboBoxUniversal Dokument_Vorgangsart;
        private GBComboBoxAdresse Dokument_Adresse;
        private GBLabel gbLabel60;
        private GBLabel gbLabel52;
        private GBLabel gbLabel62;
        private TableLayoutPanel tableLayoutPanelHiddenRechnung2;
        private TableLayoutPanel tableLayoutPanelHiddenRechnung1;
        private GBLabel gbLabel63;
        private TableLayoutPanel tableLayoutPanelHiddenTage4;
        private TableLayoutPanel tableLayoutPanelHiddenTage3;
        private TableLayoutPanel tableLayoutPanelHiddenDok4;
        private TableLayoutPanel tableLayoutPanelHiddenDok3;
        private GBLabel gbLabel50;
        private SuchenTabPage tabTermin_Kriterien;
        private GBGroupBox groupBoxTerminBearbeitung;
        private TableLayoutPanel tableLayoutPanel2;
        private GBDateTimePicker Termin_GeändertBis;
        private GBDateTimePicker Termin_GeändertAb;
        private GBDateTimePicker Termin_ErstelltBis;
        private GBDateTimePicker Termin_ErstelltAb;
        private GBComboBoxMitarbeiter Termin_MitarbeiterGeändert;
        private GBComboBoxMitarbeiter Termin_MitarbeiterErstellt;
        private GBLabel gbLabel74;
        private GBLabel gbLabel73;
        private GBLabel gbLabel72;
        private GBLabel gbLabel71;
        private GBLabel gbLabel70;
        private GBLabel gbLabel69;
        private GBGroupBox groupBoxTermindetails;
        private TableLayoutPanel tableLayoutPanel1;
        private GBComboBoxUniversal Termin_Terminart;
        private GBLabel gbLabel68;
        private GBLabel gbLabel66;
        private GBDateTimePicker Termin_DatumBis;
        private GBLabel gbLabel64;
        private GBLabel gbLabel65;
        private GBTextBox Termin_Betreff;
        private GBTextBox Termin_Ort;
        private GBDateTimePicker Termin_DatumVon;
        private GBLabel gbLabel67;
        private GBLabel gbLabel75;
        private GBComboBoxAuftrag Termin_Auftrag;
        private GBCheckBox Termin_Ganztags;
        private GBComboBoxMitarbeiter Termin_Ressource;
        private GBLabel gbLabel76;
        private GBTextBox Termin_Beschreibung;
        private GBLabel gbLabel77;
        private GBLabel gbLabel79;
        private GBLabel gbLabel78;
        private GBIntegerTextBox Termin_ErledigtBis;
        private GBIntegerTextBox Termin_ErledigtVon;
        private GBCheckBox checkBoxAbfrageBegrenzungUnlimited;
        private TypComboBox Auftrag_Projekt;
        /// <summary>
        /// DevExpress grid pair: the GridControl is the container and gridViewErgebnisse is the
        /// view that defines columns, filtering and row display for it.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControlErgebnisse;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewErgebnisse;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSuchspeicherIntersect;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSuchspeicherRemove;
        private DevExpress.XtraEditors.SimpleButton simpleButtonSuchspeicherAdd;
        /// <summary>
        /// Column initializer for the result grid; a second instance for the Bearbeitungsstand grid
        /// is declared further down.
        /// </summary>
        private XtraGrid.AutoGridColumnInitializer autoGridColumnInitializerErgebnisse;
        /// <summary>
        /// A StandaloneBarDockControl lets the BarManager dock barErgebnisse at any place inside
        /// this control instead of only along the form edges; the remaining BarDockControl fields
        /// are the edge docks the manager uses.
        /// </summary>
        private BarManager barManagerErgebnisse;
        private Bar barErgebnisse;
        private StandaloneBarDockControl standaloneBarDockControlErgebnisse;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlRight;
        private DevExpress.XtraEditors.CheckEdit checkEditAnzeigeSuchspeicher;
        private DevExpress.XtraEditors.CheckEdit checkEditAnzeigeErgebnisse;
        private DevExpress.XtraEditors.LabelControl labelControlAnzeigeErgebnisse;
        /// <summary>
        /// Second grid, separate from the result grid; its view layout is the one carried by
        /// bearbeitungsstandSettings through the fourth Settings slot.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gridControlBearbeitungsstand;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewBearbeitungsstand;
        private XtraGrid.AutoGridColumnInitializer autoGridColumnInitializerBearbeitungsstand;
        private DevExpress.XtraEditors.CheckEdit checkEditDistinct;
        private GBCheckBox checkBoxFirstRow;
        /// <summary>
        /// DevExpress layout control: Root is the top group, each LayoutControlItem wraps one
        /// hosted control, and each EmptySpaceItem fills unused space so the items keep their
        /// positions when the control is resized.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl layoutControlAuftrag;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemGemeinde;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemGemarkung;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemFlur;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemFlurstück;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemFlurstücksInfo;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem14;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem22;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem23;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem24;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem25;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem26;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem27;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem28;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem29;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem30;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        /// <summary>
        /// Second layout control, separate from layoutControlAuftrag, with its own groups and items
        /// below.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.LabelControl labelControlAngelegtAm;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup9;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem32;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem31;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem33;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem34;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem35;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem36;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem37;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem38;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup10;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem39;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup11;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem40;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem41;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem43;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem42;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem44;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem11;

        /// <summary>
        /// Serialized Bearbeitungsstand layout, carried in slot 3 of Settings; the getter calls
        /// SaveBearbeitungsstandSettings just before copying it into the array, and the setter
        /// calls RestoreBearbeitungsstandSettings right after assigning it.
        /// </summary>
        private string bearbeitungsstandSettings;

        private SuchabfragenContainer suchAbfragenContainer;

        /// <summary>
        /// Three separate Universalsuche instances, one each for the Auftrag_, Adresse_ and
        /// Mitarbeiter_ prefixed areas.
        /// </summary>
        private Universalsuche Auftrag_AuftragUserdaten;
        private Universalsuche Adresse_AdressUserdaten;
        private Universalsuche Mitarbeiter_MitarbeiterUserdaten;

        /// <summary>
        /// Type is nested in Parameter.GEObüroEinstellungen, which the static using for Parameter
        /// brings into scope.
        /// </summary>
        private Parameter.GEObüroEinstellungen.SuchObjekt suchObjekt;

        /// <summary>
        /// Public constant string, so other code can compare against it without an instance; being
        /// const, its value is compiled into callers.
        /// </summary>
        public const string DefaultSucheIndex = "-2";
        /// <summary>
        /// No access modifier is given, so this field is private by C# default like its neighbours.
        /// </summary>
        GridViewDistinctDataInitializer distinctInitializer;

        /// <summary>
        /// The readonly collaborators can be assigned only in a constructor or field initializer,
        /// so they cannot be swapped once the control exists.
        /// </summary>
        private readonly Core.Contracts.Data.IDbConnector dbConnector;
        private readonly ISucheController controller;
        private readonly Core.Contracts.IUserCommunicator userCommunicator;
        private readonly SucheErgebnisViewModel ergebnisViewModel;
        private readonly SucheBearbeitungsstandViewModel bearbeitungsstandViewModel;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// These flags and query strings have no initializer here, so the booleans start as false
        /// and the strings as null until other members assign them.
        /// </summary>
        private bool must_requery;
        private bool ignore_requery;
        private bool updateTabPages;
        private string beforeQuery;
        private string join;
        private string where;
        private string order;
        private string afterQuery;
        private GridControlBarSettingsInitializer barSettingsInitializerErgebnisse;
        /// <summary>
        /// Lazy defers building the TabLogger until Value is first read, so creating the control
        /// does not construct it.
        /// </summary>
        private Lazy<TabLogger> tabLogger;
        #endregion

        #region Properties And Functions
        /// <summary>
        /// DefaultValue(null) tells the Windows Forms designer that null is the default, so it does
        /// not serialize the property when it holds null.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public override object Settings
        {
            // Reading this property has side effects: each read calls both save methods and
            // returns a new four-element array.
            get
            {
                // In design mode the getter returns null before touching DefaultFocusObject or
                // calling any save method.
                if (System.Windows.Forms.Designer.DesignMode)
                {
                    return null;
                }
                // Slot 0 stays null when no default focus control is set, so the saved array
                // always has four elements, with null in slot 0 in that case.
                string defaultFocusName = null;
                if (DefaultFocusObject != null)
                {
                    defaultFocusName = DefaultFocusObject.Name;
                }

                // Both save calls must run before the array is built, because barsettingsDict and
                // bearbeitungsstandSettings are read into slots 2 and 3 straight after; built
                // first, the array would hold their earlier values.
                SaveBarSettings();
                SaveBearbeitungsstandSettings();
                // Slot layout is fixed: 0 focus control name, 1 base settings, 2 bar settings
                // dictionary, 3 Bearbeitungsstand string; the setter reads the same positions.
                return new object[] { defaultFocusName, base.Settings, barsettingsDict, bearbeitungsstandSettings };
            }

            // Example: setting {"Auftrag_Objekt", b, d, s} sets DefaultFocusObject from panel1,
            // assigns d to barsettingsDict, assigns s and restores it, then passes b to
            // base.Settings.
            set
            {
                // In design mode the setter returns before base.Settings is assigned, so nothing
                // is restored.
                if (System.Windows.Forms.Designer.DesignMode)
                {
                    return;
                }
                // A value that is not an object array gives null here and skips the slot handling;
                // it then goes to base.Settings unchanged.
                object[] slots = value as object[];
                if (slots != null)
                {
                    // Slots 0 and 1 are handled only when the array has at least two elements;
                    // with exactly two, barsettingsDict and bearbeitungsstandSettings keep their
                    // current values.
                    if (slots.Length > 1)
                    {
                        // The "as string" cast gives null instead of throwing when slot 0 holds
                        // null or something other than a string.
                        string name = slots[0] as string;
                        DefaultFocusObject = getControl(panel1, name);

                        // Replaces value with slot 1 so the later base.Settings assignment
                        // receives the inner base settings, not the whole array.
                        value = slots[1];
                    }
                    if (slots.Length > 2)
                    {
                        // Direct cast: a null slot sets barsettingsDict to null, while a non-null
                        // value of any other type throws InvalidCastException and stops the rest
                        // of the setter, including base.Settings.
                        barsettingsDict = (Dictionary<string, object>)slots[2];
                    }
                    if (slots.Length > 3)
                    {
                        // Direct string cast: null passes through, any non-string value throws
                        // InvalidCastException before RestoreBearbeitungsstandSettings and
                        // base.Settings run.
                        bearbeitungsstandSettings = (string)slots[3];
                        // Called right after the assignment so the restore reads the value just
                        // loaded from slot 3.
                        RestoreBearbeitungsstandSettings();
                    }
                }
                // Runs last, after the focus, bar and Bearbeitungsstand state are taken from the
                // array, with either slot 1 or the value as originally passed in.
                base.Settings = value;
            }
        }
        #endregion
    }
}
