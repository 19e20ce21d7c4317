/*
 * Edits one rights group, made of three parts: a grid of per-dialog access rights, a property grid
 * of further switches, and a list of process-type rights. The dialog rights and the switches live
 * in one Rechtekonfiguration object, which is stored as XML text in the Konfig column of the
 * current record. Loading runs through the binding on tabControl1: its Format handler deserializes
 * the column, merges the stored rights into the current full dialog list and feeds both grids.
 * Grid edits raise RechteStringChanged, and the binding's Parse handler then writes fresh XML back
 * into the row. SetSelect must bind before loading. SaveChanges switches the binding off while it
 * writes the final XML.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Management;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using VELVORA.Core.Forms;
using VELVORA.Core.Forms.Controls;
using System.Reflection;
using System.Collections.Generic;
using VELVORA.GEObüro.Auftragsboard.Dal;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Reports;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Contracts;
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.Core.Forms.Components;

using GBZugriffsrecht = VELVORA.GEObüro.Data.GBZugriffsrecht;
using System.Drawing.Printing;
using VELVORA.GEObüro.Auftragsboard.Forms;
using VELVORA.Core.ComponentModel;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    /// <summary>
    /// Summary description for GBRechtegruppe.
    /// </summary>
    public class GBRechtegruppe : GBObjekt
    {
        #region fields

        /// <summary>
        /// The rights object being edited. The dialog grid, the property grid, the report and every
        /// serialization read or replace this one instance. It stays null until a record is bound
        /// or SetSelect creates a default for a new record.
        /// </summary>
        private Rechtekonfiguration rech;
        /// <summary>
        /// Carries the RechteString property, which is bound to the Konfig column. It holds the XML
        /// last pushed from the record, and cm_ItemChanged compares against it to detect grid
        /// edits.
        /// </summary>
        private TabControlKonfig tabControl1;
        private VELVORA.Core.Forms.GBPanel panel1;
        private VELVORA.Core.Forms.Controls.GBTextBox NAME;
        private GBLabel gbLabel1;
        private GBTabPage tabDialoge;
        private GBTabPage tabGlobal;
        /// <summary>
        /// Grid of the per-dialog rights. Its DataSource is the Zugriffsrechte array of rech
        /// itself, so checkbox edits change the GBZugriffsrecht objects of that array in place.
        /// </summary>
        private RechteGruppeGrid Liste;
        /// <summary>
        /// Shows rech directly, so the switches of Rechtekonfiguration are edited on the live
        /// object. SetRechtekonfiguration re-points it whenever rech is replaced.
        /// </summary>
        private VELVORA.Core.Forms.Controls.TabStopItemPropertyGrid propertyZusätze;
        private System.Windows.Forms.TabPage tabVorgangsarten;
        /// <summary>
        /// Process-type rights of the group. They are loaded by the navigator's selected item and
        /// saved apart from the XML, for a new group only after its ID is known in
        /// AfterSaveChanges.
        /// </summary>
        private VorgangsRechteListe ListeVorgänge;
        private System.ComponentModel.Container components;
        /// <summary>
        /// Currency manager of the dialog grid. It is kept so cm_ItemChanged can be detached from
        /// the old manager when the grid's data source changes. HasChanges tolerates null, but
        /// CheckAll and SaveChanges use it without a check.
        /// </summary>
        private CurrencyManager cm;
        /// <summary>
        /// While true, the binding's Format and Parse handlers return at once. This keeps the base
        /// save from rebuilding rech from the row, or re-serializing it, in the middle of writing
        /// the record.
        /// </summary>
        private bool blockBinding;

        #endregion fields

        /// <summary>
        /// Serializable holder of all group rights. The properties below appear in the property
        /// grid and, together with the public Zugriffsrechte field, are written as XML by
        /// createRechtekonfigString. Where an initializer sets true, it matches the DefaultValue
        /// attribute: XmlSerializer leaves out values equal to DefaultValue, so a missing element
        /// must read back as that same default.
        /// </summary>
        [Serializable]
        [TypeConverter(typeof(ExtendedPropertyConverter))]
        public class Rechtekonfiguration : Konfiguration
        {
            [TypeConverter(typeof(GenericEnumConverter))]
            public enum Auftrags_Rechte
            {
                /// <summary>
                /// Shown with the text from its Description. As the first member it is the enum's
                /// zero value, yet AuftragsRechte falls back to nur_eigene_Firma and not to this.
                /// </summary>
                [Description("entsprechend Firmenfilter")]
                alle,
                nur_eigene_Firma,
                nur_eigene_Abteilung,
                nur_eigene_Aufträge
            }

            /// <summary>
            /// Ja is the first member and so the enum's zero value. That is what an unset
            /// ShowDocumentHistory holds, and it matches that property's DefaultValue.
            /// </summary>
            [TypeConverter(typeof(GenericEnumConverter))]
            public enum DokumentHistorieRechte
            {
                [Description("Ja")]
                Ja,
                [Description("Nein")]
                Nein,
                [Description("Ja (ohne Benutzer)")]
                OhneBenutzer
            }

            /// <summary>
            /// für den Vorrang vor dem Benutzer Wert (für Besonderen Benutzer)
            /// </summary>
            public static int RechteID = 0;
            /// <summary>
            /// Backing value of AuftragsRechte. Null means never set, and the getter then fills in
            /// nur_eigene_Firma. The legacy Nur_eigene_Firma setter also writes here.
            /// </summary>
            private Auftrags_Rechte? _auftragsRechte;
            /// <summary>
            /// Backing value of VorgangsRechteFürAuftragsübersicht. While null, it reads as the
            /// enum's zero value through GetValueOrDefault.
            /// </summary>
            private Vorgangs_Rechte? vorgangsRechteFürAuftragsübersicht;

            #region ml_Properties

            /// <summary>
            /// Default false, so the element is only written to the XML once the switch is turned
            /// on. WriteReport prints a false value as " - ".
            /// </summary>
            [DefaultValue(false)]
            [TypeConverter(typeof(JaNeinConverter))]
            [ml_Description(4767, "sperrt die Anzeige von Geldbeträgen. "
            + "Diese Einstellung wirkt in den Dialogen Auftrag, Adresse, Suchen sowie im Aktenbegleitblatt. "
            + "Für alle anderen Dialoge, in denen Rechnungsbeträge angezeigt werden, sollten Sie das Aufrufen des Dialogs verbieten.")]
            [ml_DisplayName(4768, "Geldbeträge unterdrücken")]
            public bool Keine_Geldbeträge { get; set; }

            /// <summary>
            /// Edited through JaNeinConverter like the other switches. Being false by default, it
            /// is left out of the XML until set.
            /// </summary>
            [DefaultValue(false)]
            [TypeConverter(typeof(JaNeinConverter))]
            [Description("Wenn JA, werden dir Druckergebnis-Vorgänge in der Vorgangsliste angezeigt.")]
            [DisplayName("Druckergebnis anzeigen")]
            public bool XDRUVorgängeAnzeigen { get; set; }

            [DefaultValue(false)]
            [TypeConverter(typeof(JaNeinConverter))]
            [Description("Wenn JA, werden in 'Dokumente im Zugriff' alle überwachten Dokumente angezeigt. Sonst nur die eigenen.\r\n" +
                "Außerdem kann bei allen Dokumenten, die durch andere Benutzer bearbeitet werden, deren Bearbeitung beendet werden! Alle Änderungen am Dokument gehen dabei verloren!")]
            [DisplayName("Zugriff auf alle überwachten Dokumente")]
            public bool ShowAllDokumenteImMonitor { get; set; }

            [DefaultValue(false)]
            [TypeConverter(typeof(JaNeinConverter))]
            [Description("Wenn JA, kann die Anordnung von Eingabefeldern geändert werden.")]
            [DisplayName("Dialogelemente anpassen")]
            public bool AllowCustomizationLayout { get; set; }

            [DefaultValue(false)]
            [TypeConverter(typeof(JaNeinConverter))]
            [ml_Description(4773, "sperrt die Änderung des Archivstatus.")]
            [ml_DisplayName(4774, "Archivstatus sperren")]
            public bool Archivstatus { get; set; }

            [DefaultValue(false)]
            [TypeConverter(typeof(JaNeinConverter))]
            [ml_Description(4775, "sperrt das Schreiben von Rechnungen. " +
                "Das Erstellen von Angeboten usw. funktioniert dennoch.")]
            [ml_DisplayName(4776, "Keine Rechnungen schreiben")]
            public bool Keine_Rechnungen { get; set; }

            [DefaultValue(false)]
            [TypeConverter(typeof(JaNeinConverter))]
            [ml_Description(4777, "sperrt das nachträgliche Bearbeiten von Tagegeldern.")]
            [ml_DisplayName(4778, "Tagegeld nicht bearbeiten")]
            public bool Kein_Tagegeld { get; set; }

            [DefaultValue(false)]
            [TypeConverter(typeof(JaNeinConverter))]
            [ml_Description(4779, "sperrt das Ändern von Auftragsnummern.")]
            [ml_DisplayName(4780, "Auftragsnummer nicht ändern")]
            public bool AuftragsNr_nicht_ändern { get; set; }

            [DefaultValue(false)]
            [TypeConverter(typeof(JaNeinConverter))]
            [ml_Description(4781, "sperrt die Anzeige der Stunden im Auftragsdialog.")]
            [ml_DisplayName(4782, "Keine Mitarbeiterstunden")]
            public bool Keine_Mitarbeiterstunden { get; set; }

            [DefaultValue(false)]
            [TypeConverter(typeof(JaNeinConverter))]
            [ml_Description(4783, "sperrt den Zugriff auf Mitarbeiteradressen")]
            [ml_DisplayName(4784, "Mitarbeiteradressen sperren")]
            public bool Mitarbeiteradressen_sperren { get; set; }

            /// <summary>
            /// The initializer true matches DefaultValue(true). A group that never touched this
            /// switch therefore still limits members to their own diaries after a save and reload.
            /// </summary>
            [DefaultValue(true)]
            [TypeConverter(typeof(JaNeinConverter))]
            [ml_Description(4769, "sperrt den Zugriff auf Tagebücher anderer Mitarbeiter.")]
            [ml_DisplayName(4770, "Nur eigene Tagebücher")]
            public bool Eigene_Tagebücher { get; set; } = true;

            /// <summary>
            /// Starts true for the same reason as Eigene_Tagebücher: the initializer and
            /// DefaultValue agree, so an omitted element reads back as true.
            /// </summary>
            [DefaultValue(true)]
            [TypeConverter(typeof(JaNeinConverter))]
            [ml_Description(4771, "erlaubt die Eingabe geschützter Tätigkeiten")]
            [ml_DisplayName(4772, "geschützte Tätigkeiten")]
            public bool Geschützte_Tätigkeiten { get; set; } = true;

            /// <summary>
            /// definiert, auf welche Aufträge zugegriffen werden darf
            /// </summary>
            [TypeConverter(typeof(JaNeinConverter))]
            [Browsable(false)]
            public bool? Nur_eigene_Firma
            {
                // Always reports null. WriteReport skips it, and the property copy in
                // mergeRechtekonfig passes null to the setter, which ignores it.
                get { return null; }
                // Accepts only the old yes/no form: true maps to nur_eigene_Firma and false to
                // alle, and null changes nothing. The result goes straight into the backing field
                // of AuftragsRechte.
                set { if (value != null) _auftragsRechte = value.Value ? Auftrags_Rechte.nur_eigene_Firma : Auftrags_Rechte.alle; }
            }

            /// <summary>
            /// definiert, auf welche Aufträge zugegriffen werden darf
            /// </summary>
            [DefaultValue(Auftrags_Rechte.nur_eigene_Firma)]
            [ml_Description(4785, "definiert, auf welche Aufträge zugegriffen werden darf")]
            [ml_DisplayName(4786, "Auftragsrechte")]
            public Auftrags_Rechte AuftragsRechte
            {
                get
                {
                    // Reading fills in the default, so after the first read the backing field is
                    // no longer null. mergeRechtekonfig reads this on the loaded object, so an XML
                    // without the element ends up with nur_eigene_Firma.
                    if (!_auftragsRechte.HasValue) _auftragsRechte = Auftrags_Rechte.nur_eigene_Firma;
                    return _auftragsRechte.Value;
                }
                set { _auftragsRechte = value; }
            }

            [Description("Wenn 'Ja' dann werden die Auftragsfilter ignoriert.")]
            [DisplayName("Auftragsfilter für Auftragsübersicht deaktiviert")]
            [DefaultValue(false)]
            [TypeConverter(typeof(JaNeinConverter))]
            public bool AuftragsrechteFürAuftragsübersichtDeaktiviert { get; set; }

            [ml_Description(4787, "erlaubt die Tagebucheingabe auch für Aufträge, die nicht zur Firma des Mitarbeiters gehören.")]
            [ml_DisplayName(4788, "Tagebucheingabe für Fremdfirma")]
            [DefaultValue(false)]
            [TypeConverter(typeof(JaNeinConverter))]
            public bool Tagebuch_auch_Fremdfirma { get; set; }

            [DisplayName("Nur eigene Aufgaben anzeigen")]
            [Description("Wenn JA, dann werden auf dem Aufgabenbrett nur die Aufgaben angezeigt, " +
                "die dem eingeloggten Benutzer zugewiesen sind. Ein Filtern nach anderen Benutzern ist nicht möglich.")]
            [DefaultValue(false)]
            [TypeConverter(typeof(JaNeinConverter))]
            public bool NurEigeneAufgaben { get; set; }

            [DisplayName("Filter nach Vorgangsbearbeiter in Auftragsübericht")]
            [Description("Hier kann definiert werden welche Vorgänge in der Auftragsübersicht angezeigt werden sollen. Dabei wird über den Bearbeiter (Benutzer) des Vorgangs gefiltert." +
                         " 'nur eigene Vorgänge' bedeutet somit, dass man nur die Vorgänge angezeigt bekommt, bei denen man selber als Bearbeiter zugewiesen wurde.\r\n" +
                         "'deaktiviert' = keine Filterung \r\n" +
                         "'entsprechend Firmenfilter' = Vorgänge werden nach deren Bearbeitern entsprechend der Firmenauswahl gefiltert\r\n" +
                         "'nur eigene Firma' = Die Bearbeiter der anzuzeigenden Vorgänge müssen in der selben Firma sein, wie der angemeldete Benutzer\r\n" +
                         "'nur eigene Abteilung' = Die Bearbeiter der anzuzeigenden Vorgänge müssen in der selben Abteilung sein, wie der angemeldete Benutzer\r\n" +
                         "'nur eigene Vorgänge' = Nur Vorgänge anzeigen deren Bearbeiter der angemeldete Benutzer ist")]
            [DefaultValue(Vorgangs_Rechte.deaktiviert)]
            public Vorgangs_Rechte VorgangsRechteFürAuftragsübersicht
            {
                // An unset value yields the enum's zero value through GetValueOrDefault.
                get { return vorgangsRechteFürAuftragsübersicht.GetValueOrDefault(); }
                set { vorgangsRechteFürAuftragsübersicht = value; }
            }

            [ml_Description(4789, "sperrt die ausgewählten Suchmöglichkeiten (hat Vorrang vor den erlaubten Suchmöglichkeiten in den GEObüro-Einstellungen).")]
            [ml_DisplayName(2439, "Ausgeschlossene Suchobjekte")]
            [TypeConverter(typeof(GEObüroEinstellungen.SuchObjektConverter))]
            [Editor(typeof(GEObüroEinstellungen.SuchObjektEditor), typeof(UITypeEditor))]
            public GEObüroEinstellungen.SuchObjekt[] Ausgeschlossene_Suchobjekte
            {
                // Never returns null: a missing or nulled array is replaced by an empty one on
                // read. WriteReport and other enumerating code can therefore loop over it without
                // a check.
                get { if (_ausgeschlossene_Suchobjekte == null) _ausgeschlossene_Suchobjekte = new GEObüroEinstellungen.SuchObjekt[0]; return _ausgeschlossene_Suchobjekte; }
                // Null is accepted here; the getter turns it into an empty array on the next read.
                set { _ausgeschlossene_Suchobjekte = value; }
            } GEObüroEinstellungen.SuchObjekt[] _ausgeschlossene_Suchobjekte = new GEObüroEinstellungen.SuchObjekt[0];

            /// <summary>
            /// Terminberechtigung (global, nur eigene, in dieser Gruppe)
            /// </summary>

            [DefaultValue(TerminzugriffsRecht.Besitzer)]
            [ml_Description(4790, "Geben Sie hier an, welche Termine ein Gruppenmitglied anlegen und ändern darf.")]
            [ml_DisplayName(4791, "Terminzugriff")]
            public TerminzugriffsRecht Terminzugriff { get; set; }

            /// <summary>
            /// A bool shown through its own converter instead of JaNeinConverter. With the default
            /// false it is omitted from the XML until switched on.
            /// </summary>
            [DefaultValue(false)]
            [TypeConverter(typeof(OutlookKalenderAbgleichConverter))]
            [DisplayName("Berechtigung für den Terminabgleich von/zu Outlook für")]
            [Description("Geben Sie hier an ob Benutzer dieser Rechtegruppe mehrere Kalender abgleichen dürfen oder nur ihren Eigenen.")]
            public bool CanSyncOwnedKalenderOnly { get; set; }

            [DefaultValue(false)]
            [TypeConverter(typeof(JaNeinConverter))]
            [Description("Geben Sie hier an, ob die Rechtegruppe im Artikelstamm die Spalte 'Abschlagskonto' bearbeiten darf.")]
            [DisplayName("Abschlagskonto im Artikelstamm bearbeitbar")]
            public bool CanEditAbschlagskonto { get; set; }

            /// <summary>
            /// The initializer true matches DefaultValue(true), so a group saved without touching
            /// this switch keeps the editing permission after a reload.
            /// </summary>
            [DefaultValue(true)]
            [TypeConverter(typeof(JaNeinConverter))]
            [ml_Description(4792, "Geben Sie hier an, ob die Rechtegruppe im Artikelstamm die Spalten 'Buchungsart' und 'Konto' bearbeiten darf.")]
            [ml_DisplayName(4793, "Buchungsart und Konto im Artikelstamm bearbeitbar")]
            public bool CanEditBuchungsartUndKonto { get; set; } = true;

            [DefaultValue(false)]
            [TypeConverter(typeof(JaNeinConverter))]
            [Description("Ist diese Einstellung auf 'Ja' eingestellt, können gesperrte Ansätze im Abrechnungsmodule-Formular entsperrt und bearbeitet (gespeichert/gelöscht) werden.")]
            [DisplayName("Gesperrte Ansätze bearbeiten")]
            public bool AllowToChangeGesperrteAnsätze { get; set; }

            [DefaultValue(false)]
            [TypeConverter(typeof(JaNeinConverter))]
            [Description("Ist diese Einstellung auf 'Ja' eingestellt, können nur die Druckaufträge angezeigt und geöffnet werden, die man selbst erstellt hat.")]
            [DisplayName("Nur eigene Druckaufträge sehen und öffnen")]
            public bool OwnedPrintjobsOnly { get; set; }

            /// <summary>
            /// The initializer true matches DefaultValue(true), so an omitted element still reads
            /// back as own-bookmarks-only.
            /// </summary>
            [DefaultValue(true)]
            [TypeConverter(typeof(JaNeinConverter))]
            [Description("Ist diese Einstellung auf 'Ja' eingestellt, kann nur der eigene Schnellzugriff angezeigt und bearbeitet werden.")]
            [DisplayName("Nur eigenen Schnellzugriff")]
            public bool OwnedBookmarksOnly { get; set; } = true;

            /// <summary>
            /// Both the unset value and DefaultValue are Ja, the enum's first member.
            /// </summary>
            [DefaultValue(DokumentHistorieRechte.Ja)]
            [Description("Ist diese Einstellung auf 'Ja' eingestellt, kann die Dokumenthistorie eingesehen werden.")]
            [DisplayName("Dokumenthistorie aufrufbar")]
            public DokumentHistorieRechte ShowDocumentHistory { get; set; }

            #endregion ml_Properties

            /// <summary>
            /// Enthält alle für die Komposition relevanten Zugriffsrechte:
            /// für die jeweiligen Dialoge
            /// für die einzelnen Funktionen (Aufruf, neu, speichern, löschen, Vorschau)
            /// </summary>
            public GBZugriffsrecht[] Zugriffsrechte = GBRechtegruppe.createNewRechtekonfig();

            #region enums
            /// <summary>
            /// Scope of the appointments a member may create and change. Besitzer is the first
            /// member and so the unset value of Terminzugriff, matching its DefaultValue.
            /// </summary>
            [Serializable]
            [TypeConverter(typeof(GenericEnumConverter))]
            public enum TerminzugriffsRecht
            {
                [ml_Description(4764, "Besitzer")]
                Besitzer,
                [ml_Description(4765, "Global")]
                Global,
                [ml_Description(4766, "Terminmitglied")]
                Terminmitglied
            }
            #endregion enums
        }

        #region constructor/destructor

        /// <summary>
        /// Builds the child controls. Outside design mode it also adds the grid's column styles and
        /// hooks data source changes. No record is loaded here: data arrives later through
        /// SetSelect and the binding's Format handler.
        /// </summary>
        public GBRechtegruppe()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // In design mode the constructor stops after building the child controls, so no table
            // style is added and no handler is attached.
            if (System.Windows.Forms.Designer.DesignMode)
                return;
            // Column styles are added once here. The data source itself is set later from b_Format
            // or Addnew.
            makeGridStyle();

            #region Grid

            // Each new data source brings its own currency manager. This handler moves the
            // ItemChanged subscription to the new manager, so cm_ItemChanged reacts to the array
            // currently shown and not to an earlier one.
            Liste.DataSourceChanged += (_, __) =>
                                       {
                                           // Detach from the previous manager first, or edits in a
                                           // replaced array could still trigger change notices.
                                           if (cm != null)
                                               cm.ItemChanged -= cm_ItemChanged;
                                           // While the grid has no data source its manager is
                                           // null. cm then keeps the previous manager, with the
                                           // handler already removed.
                                           if (Liste.CurrencyManager != null)
                                           {
                                               this.cm = Liste.CurrencyManager;
                                               // Removing before adding keeps a single subscription
                                               // even when the grid hands back the same manager as
                                               // before.
                                               cm.ItemChanged -= cm_ItemChanged;
                                               cm.ItemChanged += cm_ItemChanged;
                                               // Zeile Vorgangsetzen ausblenden
                                               HideRowVorgangsetzen();
                                           }
                                       };
            #endregion Grid
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer components container is disposed here. Child controls are released
            // through the base Dispose.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion constructor/destructor

        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GBRechtegruppe));
            this.tabControl1 = new GBRechtegruppe.TabControlKonfig();
            this.tabDialoge = new VELVORA.GEObüro.Windows.Forms.Controls.GBTabPage();
            this.Liste = new VELVORA.GEObüro.Windows.Forms.Controls.RechteGruppeGrid();
            this.tabGlobal = new VELVORA.GEObüro.Windows.Forms.Controls.GBTabPage();
            this.propertyZusätze = new VELVORA.Core.Forms.Controls.TabStopItemPropertyGrid();
            this.tabVorgangsarten = new System.Windows.Forms.TabPage();
            this.ListeVorgänge = new VorgangsRechteListe();
            this.panel1 = new VELVORA.Core.Forms.GBPanel();
            this.NAME = new VELVORA.Core.Forms.Controls.GBTextBox();
            this.gbLabel1 = new VELVORA.GEObüro.Windows.Forms.Controls.GBLabel();
            this.tabControl1.SuspendLayout();
            this.tabDialoge.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Liste)).BeginInit();
            this.tabGlobal.SuspendLayout();
            this.tabVorgangsarten.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabDialoge);
            this.tabControl1.Controls.Add(this.tabGlobal);
            this.tabControl1.Controls.Add(this.tabVorgangsarten);
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.RechteString = null;
            this.tabControl1.SelectedIndex = 0;
            // 
            // tabDialoge
            // 
            this.tabDialoge.Controls.Add(this.Liste);
            resources.ApplyResources(this.tabDialoge, "tabDialoge");
            this.tabDialoge.Name = "tabDialoge";
            // 
            // Liste
            // 
            this.Liste.DataMember = "";
            resources.ApplyResources(this.Liste, "Liste");
            this.Liste.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.Liste.Name = "Liste";
            // 
            // tabGlobal
            // 
            this.tabGlobal.Controls.Add(this.propertyZusätze);
            resources.ApplyResources(this.tabGlobal, "tabGlobal");
            this.tabGlobal.Name = "tabGlobal";
            // 
            // propertyZusätze
            // 
            resources.ApplyResources(this.propertyZusätze, "propertyZusätze");
            this.propertyZusätze.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.propertyZusätze.Name = "propertyZusätze";
            this.propertyZusätze.Settings = VELVORA.Core.Forms.Controls.TabStopItemSetting.Standard;
            this.propertyZusätze.ToolbarVisible = false;
            // 
            // tabVorgangsarten
            // 
            this.tabVorgangsarten.Controls.Add(this.ListeVorgänge);
            resources.ApplyResources(this.tabVorgangsarten, "tabVorgangsarten");
            this.tabVorgangsarten.Name = "tabVorgangsarten";
            this.tabVorgangsarten.UseVisualStyleBackColor = true;
            // 
            // ListeVorgänge
            // 
            resources.ApplyResources(this.ListeVorgänge, "ListeVorgänge");
            this.ListeVorgänge.EnableAnsichten = false;
            this.ListeVorgänge.Name = "ListeVorgänge";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.NAME);
            this.panel1.Controls.Add(this.gbLabel1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // NAME
            // 
            resources.ApplyResources(this.NAME, "NAME");
            this.NAME.Name = "NAME";
            this.NAME.PromptForeColor = System.Drawing.SystemColors.ControlDark;
            // 
            // gbLabel1
            // 
            resources.ApplyResources(this.gbLabel1, "gbLabel1");
            this.gbLabel1.Name = "gbLabel1";
            // 
            // GBRechtegruppe
            // 
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Name = "GBRechtegruppe";
            resources.ApplyResources(this, "$this");
            this.tabControl1.ResumeLayout(false);
            this.tabDialoge.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Liste)).EndInit();
            this.tabGlobal.ResumeLayout(false);
            this.tabVorgangsarten.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        #region public/internal methods

        /// <summary>
        /// Runs before first use. The hosting form must be of the form type cast to here, or the
        /// cast fails.
        /// </summary>
        public override void InitializeForFirstUsage()
        {
            base.InitializeForFirstUsage();

            ((VELVORAForm)FindForm()).HelpLevel = FormHelpLevel.Sub;

            // Preselects the record whose ID is held in the static Rechtekonfiguration.RechteID.
            // With its initial 0, the navigator is asked for ID 0.
            Navigator.SelectedValue = Rechtekonfiguration.RechteID;
        }

        /// <summary>
        /// The order of steps matters. The binding must exist so the current row's XML can reach
        /// b_Format and build rech. A record that produced no rech gets a default one. Only with
        /// rech set can the property grid be filled. Last, the row is rewritten and accepted so the
        /// freshly merged state does not look edited.
        /// </summary>
        public override void SetSelect(SelectEventArgs e)
        {
            base.SetSelect(e);
            BindRechteStringToKonfig();
            // Acts only when rech is still null, which is the case when no stored XML has been
            // read.
            TryToCreateRechteObjectForNewObject();
            LadeZusätzlicheRechte();  // Eintragen in Property-Grid
            LadeVorgangsrechte();     // Daten aus Liste ermitteln, in RechteListe laden
            // Writes the current XML into the row and accepts it. Merely opening a group whose
            // stored list was merged with new dialogs therefore does not count as an unsaved
            // change.
            VerhindereSpeichernAbfrageBeimSchließen();
        }

        /// <summary>
        /// Passes the navigator's selected item, as text, under the key Benutzer to the
        /// process-rights list. A selected item must exist when this runs.
        /// </summary>
        private void LadeVorgangsrechte()
        {
            object item = navigator.SelectedItem;
            string s = item.ToString();
            SelectEventArgs ee = new SelectEventArgs("Benutzer", s);
            ListeVorgänge.SetSelect(ee);
        }

        private void LadeZusätzlicheRechte()
        {
            // Re-points the property grid at rech, so it shows the switches of the object now
            // being edited.
            propertyZusätze.SelectedObject = rech;
        }

        private void VerhindereSpeichernAbfrageBeimSchließen()
        {
            // First puts the serialization of rech into the record's Konfig column.
            TryToSetRechte();
            CommitData();
        }

        private void CommitData()
        {
            // BindigSource.CommitData() kann nicht verwendet werden, 
            // weil dataBinding.Binding.WriteValue() die aktuelle Reihe auf 
            // 0 setzen würde (und somit den geänderten Datensatz verliert)

            // Daher: Werte in DataSet (!) schreiben und Änderungen annehmen
            // Dadurch wird kein DataChangedEvent im BindingSource ausgelöst, 
            // allerdings im TabControl durch das Eintragen in RechteString
            ds.AcceptChanges();
        }

        /// <summary>
        /// Does nothing when the first table has no rows. Otherwise it overwrites Konfig in the
        /// first row with the serialization of rech.
        /// </summary>
        private void TryToSetRechte()
        {
            DataRow row = GetCurrentRow();
            TryToSetRechteInto(row);
        }

        /// <summary>
        /// The edited record is taken to be row 0 of the first table. An empty table yields null,
        /// which TryToSetRechteInto treats as nothing to write.
        /// </summary>
        private DataRow GetCurrentRow()
        {
            DataRowCollection rows = ds.Tables[0].Rows;
            if (rows.Count <= 0)
                return null;
            return rows[0];
        }

        private void TryToSetRechteInto(DataRow row)
        {
            if (row == null)
                return;
            WriteSerializationIntoRow(row);
        }

        private void WriteSerializationIntoRow(DataRow row)
        {
            // Writing to the DataRow marks it modified until AcceptChanges is called. SaveChanges
            // relies on this so the base save stores the new XML.
            row["Konfig"] = GetSerializedRechte();
        }

        /// <summary>
        /// Locates the entry with class name Vorgangsetzen by counting through rech.Zugriffsrechte,
        /// the array the grid shows, and sets that grid row's height to 0. With the list from
        /// createNewRechtekonfig, 48 entries come before it, so row 48 is collapsed.
        /// </summary>
        private void HideRowVorgangsetzen()
        {
            // Wird die Spalte Vorgangsetzen in der Tabelle der Dialoge überhaupt angezeigt?
            // Wenn Nein, dann wird die Zielhöhe auf 0 gesetzt so dass man die Zeile nicht mehr wahrnehmen kann

            if (Liste.CurrencyManager == null)
                return;

            // Row index in the grid. It advances once per entry, category rows included, so it
            // stays equal to the grid's row number.
            int pos = 0;
            foreach (GBZugriffsrecht recht in rech.Zugriffsrechte)
            {
                string name = recht.ClassName;
                // Entries without a class name simply fail this comparison and are counted like
                // any other row.
                if (name == "Vorgangsetzen")
                {
                    Liste.SetRowHeight(pos, 0);
                    // Stops at the first match, so only one row is collapsed.
                    return;
                }
                else
                    pos++;
            }
        }

        private void TryToCreateRechteObjectForNewObject()
        {
            // bei neuer Rechtegruppe muss eine neue Rechtekonfiguration gesetzt werden
            if (rech == null)
            {
                // With no argument this yields a plain new Rechtekonfiguration. All its dialog
                // rights start denied, and the switches hold their initial values.
                Rechtekonfiguration rc = createRechtekonfigObjekt();
                SetRechtekonfiguration(rc);
            }
        }

        /// <summary>
        /// Adds the binding only once per control. SetSelect runs for every record, and Windows
        /// Forms rejects a second binding to the same property.
        /// </summary>
        private void BindRechteStringToKonfig()
        {
            if (tabControl1.DataBindings.Count == 0)
            {
                // Binds RechteString to the Konfig column of the first table. Format runs when a
                // row value moves into the control; Parse runs when the control value is written
                // back.
                Binding b = new Binding("RechteString", ds.Tables[0], "Konfig");
                b.Format += b_Format;
                b.Parse += b_Parse;
                tabControl1.DataBindings.Add(b);
            }
        }

        /// <summary>
        /// Runs on every item change in the grid. It takes the grid's array as the rights of rech,
        /// serializes rech, and compares the result with RechteString, which holds the XML last
        /// pushed from the row. Only when they differ is RechteStringChanged raised; the binding
        /// treats that event as the property's change notice and then runs b_Parse. Example:
        /// ticking Neu for one dialog changes the XML, so the row gets the new text and becomes
        /// modified.
        /// </summary>
        private void cm_ItemChanged(object sender, ItemChangedEventArgs e)
        {
            rech.Zugriffsrechte = ((GBZugriffsrecht[])Liste.DataSource);
            string serialized = createRechtekonfigString(rech);
            if (!serialized.Equals(tabControl1.RechteString))
                tabControl1.OnRechteStringChanged();
        }

        public override bool HasChanges()
        {
            // Änderung eines Objekts wird nicht angezeigt, wenn sich Objekt bereits in Edit-Modus befindet
            if (cm != null)
                cm.Refresh();
            // The refresh beforehand makes a pending grid edit count as a change.
            return base.HasChanges();
        }

        /// <summary>
        /// Before the base validation, three things happen. The current cell's edit is ended
        /// without abort, the current row's edit is committed, and the grid is refreshed. A
        /// checkbox still in edit mode thus reaches the array. This expects a first table style and
        /// a set cm.
        /// </summary>
        public override bool CheckAll()
        {
            Liste.EndEdit(Liste.TableStyles[0].GridColumnStyles[Liste.CurrentCell.ColumnNumber], Liste.CurrentCell.RowNumber, false);
            cm.EndCurrentEdit();
            cm.Refresh();
            return base.CheckAll();
        }

        public override void SaveChanges()
        {
            // Detached for the save. The DataSourceChanged handler attaches it again the next time
            // the grid gets a data source.
            cm.ItemChanged -= cm_ItemChanged;
            try
            {
                // Set before the final write. The base save then cannot run Format, which would
                // rebuild rech from the row, or Parse, which would overwrite Konfig.
                blockBinding = true;
                // Puts the XML of rech into the row as the last step before the base save stores
                // it.
                ZusätzlicheRechteÜbernehmen();
                base.SaveChanges();
            }
            finally
            {
                // Reset in finally, so a failing save does not leave Format and Parse switched
                // off.
                blockBinding = false;
            }
            // Reached only when the save did not throw. The global rights are then reloaded after
            // the new configuration has been stored.
            GEObüroMain.RefreshRechte();
        }

        #endregion public/internal methods

        #region protected/private methods

        private void ZusätzlicheRechteÜbernehmen()
        {
            TryToSetRechte();
        }

        protected override void AfterSaveChanges()
        {
            base.AfterSaveChanges();

            // An ElementId of "-1" marks a record that was new before this save. Only then does
            // the process-rights list lack an ID, so it receives LastInsertedID before its rows
            // are saved.
            if (this.CurrentElem.ElementId == "-1")
            {
                ListeVorgänge.RechteID = this.LastInsertedID;
                ListeVorgänge.SaveChanges();
            }
        }


        /// <summary>
        /// For update commands with more than two parameters, this drops the last parameter and
        /// everything from the last "AND" in the SQL onward. The WHERE clause then no longer
        /// compares the last column's old value. Example: "UPDATE T SET a=?, b=? WHERE id=? AND
        /// b=?" with four parameters becomes "UPDATE T SET a=?, b=? WHERE id=? " with three.
        /// </summary>
        protected override void OnUpdating(object o, System.Data.OleDb.OleDbRowUpdatingEventArgs e)
        {
            if (e.StatementType == StatementType.Update && e.Command.Parameters.Count > 2)
            {
                int pos = e.Command.CommandText.LastIndexOf("AND");
                // alter Wert im WHERE wird NICHT ersetzt
                e.Command.Parameters.RemoveAt(e.Command.Parameters.Count - 1);
                // überflüssigen Text im WHERE-Statement entfernen
                e.Command.CommandText = e.Command.CommandText.Substring(0, pos);
            }
            base.OnUpdating(o, e);
        }

        /// <summary>
        /// Hier besteht die Möglichkeit die zuletzt ausgewählte Konfiguration als Vorlage für den einen neuen Datensatz zu verwenden
        /// </summary>
        protected override void Addnew()
        {
            // The process-rights ID and rech are captured before base.Addnew runs. They are the
            // template source if the user accepts.
            int id = ListeVorgänge.RechteID;
            Rechtekonfiguration rechalt = null;
            if (rech != null)
            {
                // Keeps the same instance, not a copy. If used as the template, the new record
                // goes on editing this very object.
                rechalt = rech;
            }

            base.Addnew();
            // The question is only asked when a previous configuration existed.
            if (rechalt != null && this.ConfirmMessage(ml.ml_string(2438, "Soll die letzte ausgewählte Konfiguration als Vorlage verwendet werden?")))
            {
                SetRechtekonfiguration(rechalt);
                // Shows the template's array in the grid. If this changes the data source,
                // DataSourceChanged reattaches cm_ItemChanged and collapses the Vorgangsetzen row
                // again.
                Liste.DataSource = rech.Zugriffsrechte;
                // Loads the process rights of the template group, then flags them as modified.
                // AfterSaveChanges can then store them under the new group's ID.
                ListeVorgänge.LoadVorgangsrechteFrom(id);
                ListeVorgänge.SetRowsAsModified();
                LadeZusätzlicheRechte();
            }


        }

        /// <summary>
        /// Writes two tables. The first lists every non-array property of rech as a name/value
        /// pair, plus the excluded search objects. The second has one row per dialog entry and one
        /// checkbox per right. Returns false and writes nothing when no rights object exists.
        /// </summary>
        public override bool WriteReport(ReportWriter rp)
        {
            if (rech == null)
                return false;

            // One checkbox is reused for every cell; only its Checked state changes between
            // writes.
            GBCheckBox chk = new GBCheckBox();

            rp.OpenTag("table");
            foreach (PropertyInfo pi in rech.GetType().GetProperties())
            {
                // Skips Ausgeschlossene_Suchobjekte, which is written separately below.
                // Zugriffsrechte is a field, not a property, so it never shows up in this loop.
                if (pi.PropertyType.IsArray)
                    continue;
                object value = pi.GetValue(rech, null);
                // Null values are skipped, which always applies to Nur_eigene_Firma.
                if (value != null)
                {
                    // false becomes " - ". true and non-bool values, such as enum members, are
                    // passed on as they are.
                    if (value.Equals(false))
                        value = " - ";
                    // Example: Kein_Tagegeld becomes "Kein Tagegeld". An attribute of type
                    // DisplayNameAttribute, or of a type derived from it, replaces that text with
                    // its DisplayName.
                    string name = pi.Name.Replace('_', ' ');
                    object[] atts = pi.GetCustomAttributes(typeof(DisplayNameAttribute), true);
                    if (atts.Length != 0)
                        name = ((DisplayNameAttribute)atts[0]).DisplayName;
                    rp.WritePaar(name + ":", value);

                }
            }
            string arrayString = string.Empty;
            // Appends each excluded search object followed by a space. An empty array gives an
            // empty text.
            foreach (GEObüroEinstellungen.SuchObjekt obj in rech.Ausgeschlossene_Suchobjekte)
            {
                arrayString += obj.ToString() + " ";
            }
            rp.WritePaar(ml.ml_string(2439, "Ausgeschlossene Suchobjekte"), arrayString);
            rp.CloseTag();

            // The column headers here say Ansicht and Drucken, while the grid labels the same
            // rights Vorschau and Erzeugen.
            rp.WriteSubTitel(ml.ml_string(2440, "Dialog-Zugriffsrechte"));
            rp.OpenTag("table");
            rp.OpenTag("tr");
            rp.Tag("th", ml.ml_string(1768, "Dialog"));
            rp.Tag("th", ml.ml_string(1769, "Aufrufen"));
            rp.Tag("th", ml.ml_string(204, "Neu"));
            rp.Tag("th", ml.ml_string(1, "Speichern"));
            rp.Tag("th", ml.ml_string(108, "Löschen"));
            rp.Tag("th", ml.ml_string(105, "Ansicht"));
            rp.Tag("th", ml.ml_string(1154, "Drucken"));
            rp.Tag("th", ml.ml_string(1167, "Verschmelzen"));
            rp.CloseTag();
            // Rows whose ClassName is null are written as a category cell. In every row, a right
            // that does not exist or is denied prints an unchecked box.
            foreach (GBZugriffsrecht rechte in rech.Zugriffsrechte)
            {
                rp.OpenTag("tr");
                if (rechte.ClassName == null)
                    rp.WriteTableCategory(rechte.Name);
                else
                    rp.Tag("td", rechte.Name);
                chk.Checked = writeRecht(rechte.Aufrufen);
                rp.Write(chk, true);
                chk.Checked = writeRecht(rechte.Neu);
                rp.Write(chk, true);
                chk.Checked = writeRecht(rechte.Speichern);
                rp.Write(chk, true);
                chk.Checked = writeRecht(rechte.Löschen);
                rp.Write(chk, true);
                chk.Checked = writeRecht(rechte.Ansicht);
                rp.Write(chk, true);
                chk.Checked = writeRecht(rechte.Drucken);
                rp.Write(chk, true);
                chk.Checked = writeRecht(rechte.Verschmelzen);
                rp.Write(chk, true);
                rp.CloseTag();
            }
            rp.CloseTag();

            return true;
        }

        /// <summary>
        /// Null means the dialog has no such right. It is reported the same way as a denied one.
        /// </summary>
        private bool writeRecht(IRechteObjekt obj)
        {
            return (obj != null && obj.Erlaubt);
        }

        #endregion protected/private methods

        #region serialization of pattern

        /// <summary>
        /// Runs when the Konfig value moves from the row into RechteString. It rebuilds rech from
        /// that XML, merged with the current dialog list, and shows its array in the grid. e.Value
        /// is left unchanged, so RechteString receives the stored text as is. A DBNull value turns
        /// into an empty string and thus into a default configuration.
        /// </summary>
        private void b_Format(object sender, ConvertEventArgs e)
        {
            // Skipped during SaveChanges, so the save does not replace rech with the text being
            // written.
            if (blockBinding) return;

            string serializedRechte = e.Value.ToString();
            SetRechteObject(serializedRechte);
            LoadRechteIntoList();
        }

        private void SetRechteObject(string serializedRechte)
        {
            // Deserializes and merges, so dialogs added to or removed from createNewRechtekonfig
            // since the text was stored are already accounted for.
            Rechtekonfiguration rc = createRechtekonfigObjekt(serializedRechte);
            SetRechtekonfiguration(rc);
        }

        private void LoadRechteIntoList()
        {
            // Setting the array raises DataSourceChanged, which moves the ItemChanged subscription
            // and collapses the Vorgangsetzen row.
            Liste.DataSource = rech.Zugriffsrechte;
        }

        private void SetRechtekonfiguration(Rechtekonfiguration rechtekonfiguration)
        {
            rech = rechtekonfiguration;
            // Keeps the property grid on the same object as rech.
            LadeZusätzlicheRechte();
        }

        /// <summary>
        /// Runs when the binding writes RechteString back to the row, which cm_ItemChanged
        /// triggers. It ignores the control's text and puts the serialization of rech into e.Value,
        /// which becomes the new Konfig value.
        /// </summary>
        private void b_Parse(object sender, ConvertEventArgs e)
        {
            if (blockBinding) return;

            // Takes the grid's array first, so the XML describes exactly the rights shown.
            rech.Zugriffsrechte = ((GBZugriffsrecht[])Liste.DataSource);
            e.Value = GetSerializedRechte();
        }

        private string GetSerializedRechte()
        {
            return createRechtekonfigString(rech);
        }

        /// <summary>
        /// erzeugt einen XML-String der als Rechtekonfiguration in der DB gespeichert wird
        /// </summary>
        /// <param name="rech"></param>
        /// <returns></returns>
        public static string createRechtekonfigString(Rechtekonfiguration rech)
        {
            // Target of the serialization. Its length is read right after serializing, to know how
            // much of its internal buffer is valid.
            MemoryStream ms = new MemoryStream();
            // Number of valid bytes. It stays 0 when serialization fails before the length is
            // read, and the method then returns an empty string. Any leading U+FEFF is trimmed
            // from the decoded text, so a byte-order mark does not end up in the column.
            long actLength = 0;
            // Receives the stream's whole internal buffer, which can be longer than the data. Only
            // its first actLength bytes are decoded.
            byte[] xmlString;

            //  Create an instance of the XmlSerializer class 
            //  specifying the type of object to serialize.
            try
            {
                // Uses the runtime type of the object passed in, so its public properties and
                // fields, including Zugriffsrechte, are written.
                XmlSerializer serializer = new XmlSerializer(rech.GetType());
                // Encoding.Default is used both here and for decoding below, so umlauts in
                // captions and values survive the round trip.
                TextWriter writer = new StreamWriter(ms, Encoding.Default);
                serializer.Serialize(writer, rech);
                // Read before Close, because closing the writer also closes the stream, and a
                // closed MemoryStream no longer reports its length.
                actLength = ms.Length;
                writer.Close();
            }
            catch (Exception exc)
            {
                // On any exception the text is shown in a message box, and the method still goes
                // on to decode whatever length was captured.
                MessageBox.Show(exc.ToString());
            }

            // Werte aus dem aktuellen Stream werden kopiert
            xmlString = ms.GetBuffer();
            // in einen String konvertiert, mit derselben Kodierung wie beim Schreiben
            return Encoding.Default.GetString(xmlString, 0, (int)actLength).TrimStart('\uFEFF');
        }

        /// <summary>
        /// Turns stored XML into a configuration merged with the current dialog list. Null or empty
        /// input yields a fresh default, with every dialog right denied. Before parsing, every
        /// occurrence of the localized text for Erlöse is replaced by the one for Umsätze
        /// throughout the XML, element content and names alike.
        /// </summary>
        public static Rechtekonfiguration createRechtekonfigObjekt(string xmlString = null)
        {
            if (xmlString != null && xmlString != string.Empty)
            {
                // Anpassung für Version 1.0.7.0
                // Arbeitsstunden bei Auftragsverwaltung Erlöse wurde umbenannt in Umsätze
                xmlString = xmlString.Replace(ml.ml_string(4763, "Erlöse"), ml.ml_string(599, "Umsätze"));

                // The string is parsed as a complete document. DTD processing is prohibited and no
                // resolver is set, so a DTD makes reading fail and no external resource is
                // fetched.
                XmlTextReader xrdr = new XmlTextReader(xmlString, XmlNodeType.Document, null);
                xrdr.DtdProcessing = DtdProcessing.Prohibit;
                xrdr.XmlResolver = null;
                XmlSerializer serializer = new XmlSerializer(typeof(Rechtekonfiguration));
                // Malformed text makes Deserialize throw, and nothing here catches it.
                Rechtekonfiguration rec = (Rechtekonfiguration)serializer.Deserialize(xrdr);
                // The deserialized object is not returned as is; its content is laid over a fresh
                // one.
                return mergeRechtekonfig(rec);

            }
            else
                return new Rechtekonfiguration();
        }

        /// <summary>
        /// bei veränderter Liste von Objekten muss diese ggf. angepasst werden (gelöschte entfernen; neue hinzufügen)
        /// </summary>
        /// <param name="rechAkt"></param>
        /// <returns></returns>
        private static Rechtekonfiguration mergeRechtekonfig(Rechtekonfiguration rechAkt)
        {
            // The fresh object already carries the full current dialog list from its field
            // initializer, all rights denied. Stored rights are laid over it by class name.
            Rechtekonfiguration rechNeu = new Rechtekonfiguration();

            // Stored entries indexed by class name; entries with a null or empty class name are
            // left out. Two stored entries with the same class name make Add throw.
            Hashtable ZugriffsTabelle = new Hashtable();
            foreach (GBZugriffsrecht zr in rechAkt.Zugriffsrechte)
                if (zr.ClassName != null && zr.ClassName != "")
                    ZugriffsTabelle.Add(zr.ClassName, zr);

            // Walks the current list, not the stored one. Stored entries for dialogs no longer
            // listed are dropped, and newly listed dialogs keep their denied defaults.
            for (int ii = 0; ii < rechNeu.Zugriffsrechte.Length; ii++)
            {
                string key = rechNeu.Zugriffsrechte[ii].ClassName;
                if (key != null && ZugriffsTabelle.ContainsKey(key))
                {
                    var zrAlt = (GBZugriffsrecht)ZugriffsTabelle[key];
                    var zrNeu = rechNeu.Zugriffsrechte[ii];
                    // A right is taken over only when both sides have it. A right the dialog no
                    // longer offers stays null, and one newly offered keeps its default false.
                    // Example: a stored Aufrufen of true on a current entry that has Aufrufen
                    // gives true; if the current entry has no Aufrufen, it stays null. The stored
                    // RechteObjekt instances are assigned, not copied.
                    if (zrNeu.Aufrufen != null && zrAlt.Aufrufen != null)
                        zrNeu.Aufrufen = zrAlt.Aufrufen;
                    if (zrNeu.Drucken != null && zrAlt.Drucken != null)
                        zrNeu.Drucken = zrAlt.Drucken;
                    if (zrNeu.Löschen != null && zrAlt.Löschen != null)
                        zrNeu.Löschen = zrAlt.Löschen;
                    if (zrNeu.Neu != null && zrAlt.Neu != null)
                        zrNeu.Neu = zrAlt.Neu;
                    if (zrNeu.Speichern != null && zrAlt.Speichern != null)
                        zrNeu.Speichern = zrAlt.Speichern;
                    if (zrNeu.Verschmelzen != null && zrAlt.Verschmelzen != null)
                        zrNeu.Verschmelzen = zrAlt.Verschmelzen;
                    if (zrNeu.Ansicht != null && zrAlt.Ansicht != null)
                        zrNeu.Ansicht = zrAlt.Ansicht;
                }
            }

            // die anderen Rechte-Eigenschaften müssen aus der alten Konfiguration übernommen werden
            foreach (PropertyInfo pi in rechNeu.GetType().GetProperties())
            {
                // Copies every writable property from the loaded object: switches, enums and the
                // excluded search objects. Zugriffsrechte is a field, so the merged list stays
                // untouched. Nur_eigene_Firma reads null and its setter ignores that. The
                // AuftragsRechte getter supplies nur_eigene_Firma when the XML had none.
                if (pi.CanWrite)
                {
                    var val = pi.GetValue(rechAkt, null);
                    pi.SetValue(rechNeu, val, null);
                }
            }

            // The merged object is new. Its list is in the current order, which is the order
            // HideRowVorgangsetzen counts through.
            return rechNeu;
        }

        /// <summary>
        /// Builds the grid's only table style: a read-only caption column 150 pixels wide and seven
        /// right columns of 60 pixels each, 570 pixels in all. The right columns are read-only when
        /// the Speichern right looked up for Rechtegruppe is not granted.
        /// </summary>
        private void makeGridStyle()
        {
            var tablestyle = new GBDataGridTableStyle();

            DataGridColumnStyle style = new DataGridDialogNameColumn();
            {
                tablestyle.GridColumnStyles.Add(style);
                // Reads the Caption property of each GBZugriffsrecht in the array.
                style.MappingName = "Caption";
                style.HeaderText = ml.ml_string(2442, "Dialog-Name");
                style.Width = 150;
                style.ReadOnly = true;
            }

            // Evaluated once, when the control is built. A change of that right later does not
            // affect columns already created.
            bool greyedOut = !GEObüroMain.getZugriffsRecht("Rechtegruppe", true).Speichern.Erlaubt; //DARf man nur ändern wenn man Right für Rechtegruppengroup hat
            style = new DataGridZugriffsrechtColumn(greyedOut);
            {
                tablestyle.GridColumnStyles.Add(style);
                style.Width = 60;
                style.MappingName = "Aufrufen";
                style.HeaderText = ml.ml_string(1769, "Aufrufen");
            }
            style = new DataGridZugriffsrechtColumn(greyedOut);
            {
                tablestyle.GridColumnStyles.Add(style);
                style.Width = 60;
                style.MappingName = "Neu";
                style.HeaderText = ml.ml_string(204, "Neu");
            }
            style = new DataGridZugriffsrechtColumn(greyedOut);
            {
                tablestyle.GridColumnStyles.Add(style);
                style.Width = 60;
                style.MappingName = "Speichern";
                style.HeaderText = ml.ml_string(1, "Speichern");
            }
            style = new DataGridZugriffsrechtColumn(greyedOut);
            {
                tablestyle.GridColumnStyles.Add(style);
                style.Width = 60;
                style.MappingName = "Löschen";
                style.HeaderText = ml.ml_string(108, "Löschen");
            }
            style = new DataGridZugriffsrechtColumn(greyedOut);
            {
                tablestyle.GridColumnStyles.Add(style);
                style.Width = 60;
                style.MappingName = "Ansicht";
                // The Ansicht right appears under the caption Vorschau in the grid; the report
                // heads it Ansicht.
                style.HeaderText = ml.ml_string(1770, "Vorschau");
            }
            style = new DataGridZugriffsrechtColumn(greyedOut);
            {
                tablestyle.GridColumnStyles.Add(style);
                style.Width = 60;
                style.MappingName = "Drucken";
                // Likewise, the Drucken right is labelled Erzeugen here, while the report uses
                // Drucken.
                style.HeaderText = ml.ml_string(1771, "Erzeugen");
            }
            style = new DataGridZugriffsrechtColumn(greyedOut);
            {
                tablestyle.GridColumnStyles.Add(style);
                style.Width = 60;
                style.MappingName = "Verschmelzen";
                style.HeaderText = ml.ml_string(1167, "Verschmelzen");
            }

            // The DataGrid matches table styles by list name. For an array data source, that name
            // is the array's type name, so this style applies to GBZugriffsrecht arrays.
            tablestyle.MappingName = "GBZugriffsrecht[]";

            // Sorting follows whatever the grid itself allows.
            tablestyle.AllowSorting = Liste.AllowSorting;

            Liste.ReadOnly = true;
            Liste.TableStyles.Add(tablestyle);
        }

        /// <summary>
        /// Colors the name cell per row. Rows without an Aufrufen right, such as the Dienstreisen
        /// entry built from seven nulls, get the green brush with window-colored text. All other
        /// rows get a beige background.
        /// </summary>
        public class DataGridDialogNameColumn : VELVORA.Core.Forms.Components.DataGridTextBoxColumn
        {
            public DataGridDialogNameColumn()
            {
                BeforePaint += DataGridDialogNameColumn_BeforePaint;
            }

            private void DataGridDialogNameColumn_BeforePaint(CustomDataGridColumnStyle sender, DataGridBeforePaintEventArgs e)
            {
                if (((GBZugriffsrecht)e.Row).Aufrufen == null)
                {
                    e.BackBrush = GEObüroMain.GBGreenBrush();
                    e.ForeBrush = SystemBrushes.Window;
                }
                else
                {
                    e.BackBrush = Brushes.Beige;
                }
            }
        }

        /// <summary>
        /// Checkbox column for one right. Cells hold RechteObjekt values or null, and null means
        /// the dialog has no such right. Such a cell cannot be edited and is painted plain beige
        /// without a box.
        /// </summary>
        public class DataGridZugriffsrechtColumn : VELVORA.Core.Forms.Components.DataGridBoolColumn
        {
            public DataGridZugriffsrechtColumn(bool readOnly)
            {
                BeforeEdit += DataGridZugriffsrechtColumn_BeforeEdit;
                // The read-only flag comes from makeGridStyle's check of the save right.
                ReadOnly = readOnly;
            }

            private void DataGridZugriffsrechtColumn_BeforeEdit(CustomDataGridColumnStyle sender, DataGridBeforeEditEventArgs e)
            {
                var zugriffsrecht = (GBZugriffsrecht)e.Row;

                // While Aufrufen exists and is denied, every other right in that row is locked,
                // and only the Aufrufen cell stays editable. Example: with Aufrufen unticked for
                // Suche, clicking its Speichern cell is cancelled until Aufrufen is ticked.
                if (zugriffsrecht.Aufrufen != null && zugriffsrecht.Aufrufen.Erlaubt == false && sender.MappingName != "Aufrufen")
                {
                    e.Cancel = true;
                }
                else if (GBZugriffsrecht.getRechteObjekt(sender.MappingName, zugriffsrecht) == null)
                {
                    // Also cancelled where the row holds no object for this column's right, so a
                    // missing right cannot be created by clicking.
                    e.Cancel = true;
                }
            }

            protected override void SetControlValue(object o)
            {
                // A null value leaves the checkbox as it was.
                if (o != null)
                {
                    Control.Checked = ((RechteObjekt)o).Erlaubt;
                }
            }

            protected override object GetControlValue()
            {
                // An indeterminate checkbox yields null, meaning no right, and not false.
                if (Control.CheckState == CheckState.Indeterminate)
                    return null;

                // Each edit stores a new RechteObjekt instead of changing the existing one.
                return new RechteObjekt(Control.Checked);
            }

            /// <summary>
            /// Paints one cell. Without a value it draws a beige cell with no box. Otherwise it
            /// fills the cell with the back brush and draws a checked or unchecked box. BeforePaint
            /// handlers may replace the brushes first. The current row gets a thin frame.
            /// </summary>
            protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
            {
                object value = GetColumnValueAtRow(source, rowNum);

                backBrush = BackBrush(backBrush, source, rowNum);

                // Drawing checkbox for Cell Value.
                var state = ButtonState.Inactive;

                // DBNull and null both keep the Inactive state, so those cells show no checkbox.
                if (Convert.IsDBNull(value) == false && value != null)
                {
                    state = ((RechteObjekt)value).Erlaubt ? ButtonState.Checked : ButtonState.Normal;
                }

                Rectangle r = GetCheckBoxBounds(bounds, alignToRight, AlignToTop);

                // The clip is saved and the checkbox area excluded while BeforePaint handlers run
                // and may swap brushes. The original clip is then restored before anything is
                // drawn.
                Region saveClip = g.Clip;
                g.ExcludeClip(r);

                OnBeforePaint(source.List[rowNum], ref backBrush, ref foreBrush, ref value);

                g.Clip = saveClip;

                // No checkbox is drawn for a missing right either, only the beige fill.
                if (state == ButtonState.Inactive)
                {
                    // ohne vorhandenes Recht wird der Hintergrund nicht mit backBrush gefüllt
                    g.FillRectangle(Brushes.Beige, bounds);
                }
                else
                {
                    g.FillRectangle(backBrush, bounds);
                    ControlPaint.DrawCheckBox(g, r, state);
                }

                // The frame is drawn only on the current row, and only when the focus rectangle is
                // requested or the edit control is showing.
                if (showRect || edit.Visible)
                {
                    if (source.Position == rowNum)
                    {
                        // Shrinking by one keeps the frame inside the cell, because DrawRectangle
                        // covers Width + 1 by Height + 1 pixels.
                        bounds.Width -= 1;
                        bounds.Height -= 1;
                        g.DrawRectangle(SystemPens.ControlDark, bounds);
                    }
                }
            }
        }

        /// <summary>
        /// Maps seven optional flags to a seven-element array in parameter order. An argument that
        /// is not a bool, null included, leaves its slot null, meaning the right does not exist.
        /// Example: (false, null, false, false, false, false, null) gives denied objects in slots
        /// 0, 2, 3, 4 and 5, and nulls in slots 1 and 6.
        /// </summary>
        internal static RechteObjekt[] getRechteObjektArray(object aufrufen, object neu, object speichern, object löschen, object ansicht, object drucken, object verschmelzen)
        {
            RechteObjekt A = null, N = null, S = null, Z = null, V = null, D = null, vwm = null;
            if (aufrufen is bool)
                A = new RechteObjekt((bool)aufrufen);
            if (neu is bool)
                N = new RechteObjekt((bool)neu);
            if (speichern is bool)
                S = new RechteObjekt((bool)speichern);
            if (löschen is bool)
                Z = new RechteObjekt((bool)löschen);
            if (ansicht is bool)
                V = new RechteObjekt((bool)ansicht);
            if (drucken is bool)
                D = new RechteObjekt((bool)drucken);
            if (verschmelzen is bool)
                vwm = new RechteObjekt((bool)verschmelzen);
            return new RechteObjekt[] { A, N, S, Z, V, D, vwm };
        }

        private static GBZugriffsrecht[] createNewRechtekonfig()
        {
            // Every existing right in a new configuration starts denied, so a new group must be
            // granted rights explicitly.
            const bool allowed = false;
            // The order of entries here is the row order of the grid and the report. The index
            // counting in HideRowVorgangsetzen depends on it.
            var all = new List<GBZugriffsrecht>();

            // Verwaltung
            all.Add(new GBZugriffsrecht(ml.ml_string(674, "Allgemein")));
            // The string after the rights array is the class name. mergeRechtekonfig and
            // HideRowVorgangsetzen find an entry by that name, so changing it drops the stored
            // rights of that entry on the next load.
            all.Add(new GBZugriffsrecht(ml.ml_string(1157, "Druckliste"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Druckliste"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1053, "Suche"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, null), "Suche"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1158, "Import"), getRechteObjektArray(allowed, null, null, null, null, null, null), "Import"));
            all.Add(new GBZugriffsrecht("Export", getRechteObjektArray(allowed, null, null, null, null, null, null), "Export"));
            all.Add(new GBZugriffsrecht(ml.ml_string(2630, "Benutzer abmelden"), getRechteObjektArray(allowed, null, null, null, null, null, null), "Benutzer abmelden"));

            all.Add(new GBZugriffsrecht(ml.ml_string(958, "Auftrag")));
            all.Add(new GBZugriffsrecht(ml.ml_string(1908, "Auftrag bearbeiten"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, allowed), "Auftrag", ml.ml_string(958, "Auftrag")));
            // Sub-entries carry a leading tab in their caption text.
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(596, "Vorgänge"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Auftrag_Vorgang"));

            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(660, "Controlling"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Auftrag_Controlling"));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(661, "GEOgraf"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Auftrag_GEOgraf"));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(598, "Flurstücke"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Auftrag_AuftragGemarkung"));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(437, "Adressen"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Auftrag_AuftragAdresse"));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(97, "Auftragslisten"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Auftrag_AuftragAuftragsliste"));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(153, "Stunden"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Auftrag_Tagezeile"));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(33, "Nebenkosten"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Auftrag_Nebenkosten"));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(613, "Bemerkungen"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Auftrag_Bemerkung"));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(663, "Schätzung"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Auftrag_Schätzung"));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(667, "Grafik"), getRechteObjektArray(allowed, null, allowed, null, null, null, null), "Auftrag_Grafik"));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(668, "Aktenwanderung"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Auftrag_LagerortHistorie"));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(669, "Termine"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Auftrag_Termin"));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(159, "Aufträge"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Auftrag_Aufträge"));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(670, "Techn. Daten"), getRechteObjektArray(allowed, null, null, null, null, null, null), "Auftrag_TechnDaten"));

            all.Add(new GBZugriffsrecht(ml.ml_string(4, "Auftragsliste"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, allowed), "Auftragsliste"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1171, "Projekt"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "Projekt"));
            all.Add(new GBZugriffsrecht(ml.ml_string(184, "Schriftverkehr"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Schriftverkehr"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1173, "Serienbriefe"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Serienbriefe"));
            all.Add(new GBZugriffsrecht(ml.ml_string(353, "Express-Schriftverkehr"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "FormExpressSchriftverkehr"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1172, "Aktenbegleitblatt"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Aktenbegleitblatt"));
            all.Add(new GBZugriffsrecht(ml.ml_string(185, "Nebenkosten eingeben"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Nebenkosten"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1176, "Aktenfinder"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, null), "Aktenfinder"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1175, "Nachkalkulation"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Nachkalkulation"));
            all.Add(new GBZugriffsrecht(ml.ml_string(2471, "Visualisieren"), getRechteObjektArray(allowed, null, null, null, allowed, null, null), "Visualisieren"));
            all.Add(new GBZugriffsrecht("Auftragsboard", getRechteObjektArray(allowed, null, allowed, null, null, null, null), "Auftragsboard", "Auftragsübersicht"));


            all.Add(new GBZugriffsrecht(ml.ml_string(967, "Adresse")));
            all.Add(new GBZugriffsrecht(ml.ml_string(1927, "Adresse bearbeiten"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, allowed), "Adresse", ml.ml_string(967, "Adresse")));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(579, "Extras"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Adresse_Extras"));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(596, "Vorgänge"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Adresse_Vorgang"));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(159, "Aufträge"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Adresse_AuftragAdresse"));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(597, "Adresslisten"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Adresse_AdresseAdressliste"));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(598, "Flurstücke"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Adresse_AuftragGemarkung"));
            all.Add(new GBZugriffsrecht("\t" + ml.ml_string(599, "Umsätze"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Adresse_Umsätze"));
            all.Add(new GBZugriffsrecht(ml.ml_string(7, "Adressliste"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, allowed), "Adressliste"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1179, "Adress-Schriftverkehr"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "AdressSchriftverkehr"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1180, "Telefonbuch"), getRechteObjektArray(allowed, allowed, allowed, null, allowed, allowed, null), "Telefonbuch"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1181, "Adress-Dublettensuche"), getRechteObjektArray(allowed, null, allowed, null, null, null, null), "AdressDubletten"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1182, "Outlook synchronisieren"), getRechteObjektArray(allowed, null, null, null, null, null, null), "OutlookSyncForm"));

            all.Add(new GBZugriffsrecht(ml.ml_string(596, "Vorgänge")));
            // The Vorgangsetzen entry that HideRowVorgangsetzen collapses, with 48 entries before
            // it.
            all.Add(new GBZugriffsrecht(ml.ml_string(1911, "Vorgang setzen"), getRechteObjektArray(allowed, allowed, allowed, null, null, null, null), "Vorgangsetzen"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1184, "Vorgang bearbeiten"), getRechteObjektArray(allowed, allowed, allowed, allowed, null, null, null), "Vorgang", ml.ml_string(1622, "Vorgang")));
            all.Add(new GBZugriffsrecht(ml.ml_string(1186, "Vor-Ort-Termine"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Grenztermine"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1187, "Terminplan"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Terminplan"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1188, "Adressliste zu Vorgängen"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "VorgangAdressliste"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1189, "Laufzeiten"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Laufzeiten"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1937, "Scan"), getRechteObjektArray(allowed, null, null, null, null, null, null), "Scan"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1190, "Aufgabenliste"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "AufgabenListe", "Vorgangsübersicht"));
            all.Add(new GBZugriffsrecht("Änderungshistorie aller Dokumente", getRechteObjektArray(allowed, null, allowed, null, allowed, allowed, null), "DokumentÄnderungsVerlauf"));
            all.Add(new GBZugriffsrecht("Liste der Dokumente im Zugriff", getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "DokumentenMonitor"));

            all.Add(new GBZugriffsrecht(ml.ml_string(1914, "Tagebücher")));
            all.Add(new GBZugriffsrecht(ml.ml_string(1193, "Trupp eingeben"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "TagebuchTruppEingabe"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1192, "Tagebuch bearbeiten"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Tagebuch"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1195, "Tagebücher löschen"), getRechteObjektArray(allowed, null, null, allowed, null, null, null), "TagebücherLöschen"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1196, "Tagegeldbescheinigung"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Tagegeldbescheinigung"));
            all.Add(new GBZugriffsrecht(ml.ml_string(882, "Personalmonatsliste"), getRechteObjektArray(allowed, null, allowed, null, allowed, allowed, null), "Personalmonatsliste"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1197, "Stundennachweis"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Stundennachweis"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1198, "Stundenliste"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Stundenliste"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1199, "Stundenübersicht"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Stundenübersicht"));
            all.Add(new GBZugriffsrecht(ml.ml_string(877, "Tagebuchübersicht"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Tagebuchübersicht"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1200, "Überstunden ausbezahlen"), getRechteObjektArray(allowed, null, allowed, null, allowed, allowed, null), "Überstunden"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1201, "Tagebuchdifferenzen"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Tagebuchdifferenz"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1202, "Kurzarbeitübersicht"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Kurzarbeitübersicht"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1203, "Zeiterfassung bearbeiten"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, null), "Zeiterfassung"));
            all.Add(new GBZugriffsrecht(ml.ml_string(865, "Abgleich"), getRechteObjektArray(allowed, null, allowed, null, allowed, allowed, null), "Tagebuchabgleich"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1204, "Lohndaten exportieren"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Lohndaten"));



            all.Add(new GBZugriffsrecht("Planung"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1206, "Terminkalender"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, null, null), "Terminkalender"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1207, "Einsatzplanung"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, null, null), "Einsatzplanung"));
            all.Add(new GBZugriffsrecht("Outlook Termin Synchronisation", getRechteObjektArray(allowed, null, null, null, null, null, null), "OutlookTermineSync"));

            all.Add(new GBZugriffsrecht("Aufgabe", getRechteObjektArray(allowed, allowed, allowed, allowed, null, null, null), "Aufgabe", "Aufgabenübersicht"));

            // All seven slots are null, so this entry has no rights at all. None of its cells can
            // be edited, and its name cell gets the green brush.
            all.Add(new GBZugriffsrecht(ml.ml_string(1919, "Dienstreisen"), getRechteObjektArray(null, null, null, null, null, null, null), "Dienstreisen"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1212, "Dienstreise bearbeiten"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, null), "Dienstreise"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1215, "Reisekosten"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Reisekosten"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1214, "Dienstreiseliste"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Dienstreiseliste"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1213, "Dienstplan"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Dienstplan"));

            all.Add(new GBZugriffsrecht(ml.ml_string(1216, "Kfz-Einsatz"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "KfzEinsatz"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1217, "Außendiensttage"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Außendiensttage"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1218, "Pkw-Km"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "PkwKm"));

            all.Add(new GBZugriffsrecht(ml.ml_string(142, "Rechnungen")));
            all.Add(new GBZugriffsrecht(ml.ml_string(1164, "Abrechnungsmodule"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, null), "Abrechnungsmodule"));
            all.Add(new GBZugriffsrecht(ml.ml_string(2604, "Kostenordnungen"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Kostenordnungen"));

            all.Add(new GBZugriffsrecht(ml.ml_string(1220, "Einfache Rechnung"), getRechteObjektArray(allowed, null, allowed, null, allowed, allowed, null), "RechnungEinfach"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1221, "Rechnung anzeigen"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Rechnung"));
            all.Add(new GBZugriffsrecht(ml.ml_string(2109, "Eingangsrechnung"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, null), "Eingangsrechnung"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1228, "Rechnungsbuch"), getRechteObjektArray(allowed, null, allowed, null, allowed, allowed, null), "Rechnungsbuch"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1225, "Forderungsliste"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Forderungsliste"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1226, "Fälligkeitsliste"), getRechteObjektArray(allowed, allowed, allowed, null, allowed, allowed, null), "Fälligkeitsliste"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1227, "Auslagenliste"), getRechteObjektArray(allowed, null, allowed, null, allowed, allowed, null), "Auslagenliste"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1224, "Vorschussanforderung"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Vorschuss"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1223, "Stornierung"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Stornierung"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1230, "Mahnungen"), getRechteObjektArray(allowed, null, allowed, null, allowed, allowed, null), "Mahnliste"));

            all.Add(new GBZugriffsrecht(ml.ml_string(1231, "Kontoauszüge erfassen"), getRechteObjektArray(allowed, null, allowed, null, null, null, null), "Kontoauszüge"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1232, "Überweisungen"), getRechteObjektArray(allowed, allowed, allowed, null, null, null, null), "Überweisungen"));
            all.Add(new GBZugriffsrecht(ml.ml_string(2029, "Überweisungsliste"), getRechteObjektArray(allowed, null, allowed, null, allowed, allowed, null), "Überweisungsliste"));
            all.Add(new GBZugriffsrecht(ml.ml_string(196, "Buchungen"), getRechteObjektArray(allowed, null, allowed, null, allowed, allowed, null), "Buchungen", "Buchungsübersicht"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1922, "Saldenprüfung"), getRechteObjektArray(allowed, null, null, null, null, null, null), "Saldenprüfung"));

            all.Add(new GBZugriffsrecht(ml.ml_string(1229, "Umsatzstatistik"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Umsatzstatistik"));

            all.Add(new GBZugriffsrecht(ml.ml_string(1995, "Liste für Katasteramt"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Amtshandlungen"));

            all.Add(new GBZugriffsrecht(ml.ml_string(1923, "Statistik")));
            all.Add(new GBZugriffsrecht(ml.ml_string(1234, "Geschäftsbuch"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Geschäftsbuch"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1236, "Nachkalkulationsübersicht"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Nachkalkulationsübersicht"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1238, "Auftragsübersicht"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Auftragsübersicht", "Auftragsumsätze"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1237, "Auftragslistenberichte"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Auftragslistenberichte"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1235, "Jahresendstatistik"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Jahresendstatistik"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1239, "Gemarkungsstatistik"), getRechteObjektArray(allowed, null, allowed, null, allowed, allowed, null), "Gemarkungsstatistik"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1240, "Nachbearbeitungen"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Nachbearbeitungen"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1241, "Auftragsbestand"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Auftragsbestand"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1242, "Auftragseingangskontrolle"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Auftragseingangskontrolle"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1244, "Individuelle Statistik"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Individuelle_Statistik"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1243, "Verrechnungsliste"), getRechteObjektArray(allowed, null, null, null, allowed, allowed, null), "Verrechnungsliste"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1145, "Management-Cockpit"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, null), "ManagementCockpit"));

            all.Add(new GBZugriffsrecht(ml.ml_string(1249, "Systemeinstellungen")));
            all.Add(new GBZugriffsrecht(ml.ml_string(1246, "Vorlagen"), getRechteObjektArray(allowed, null, null, null, null, null, null), "Vorlagen"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1925, "Datenbankverbindung"), getRechteObjektArray(allowed, null, null, null, null, null, null), "Datenbankverbindung"));
            all.Add(new GBZugriffsrecht(ml.ml_string(713, "Datenpflege"), getRechteObjektArray(allowed, null, null, null, null, null, null), "Datenpflege"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1252, "Rechtegruppe"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, allowed), "Rechtegruppe"));
            // The class name includes the three dots, and lookups by class name must match it
            // exactly.
            all.Add(new GBZugriffsrecht(ml.ml_string(1926, "Toolbar anpassen"), getRechteObjektArray(allowed, null, null, null, null, null, null), "Anpassen..."));
            all.Add(new GBZugriffsrecht(ml.ml_string(563, "Zusätzliche Adressdaten"), getRechteObjektArray(allowed, null, allowed, allowed, null, null, null), "ZusätzlicheAdressdaten"));
            all.Add(new GBZugriffsrecht(ml.ml_string(653, "Zusätzliche Auftragsdaten"), getRechteObjektArray(allowed, null, allowed, allowed, null, null, null), "ZusätzlicheAuftragsdaten"));
            all.Add(new GBZugriffsrecht(ml.ml_string(871, "Zusätzliche Mitarbeiterdaten"), getRechteObjektArray(allowed, null, allowed, allowed, null, null, null), "ZusätzlicheMitarbeiterdaten"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1284, "Log-Einträge"), getRechteObjektArray(allowed, null, null, null, null, null, null), "Log"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1248, "GEObüro-Einstellungen"), getRechteObjektArray(allowed, null, null, null, null, null, null), "GEObüro-Einstellungen"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1287, "Benutzereinstellungen"), getRechteObjektArray(allowed, allowed, allowed, allowed, null, null, null), "Benutzereinstellungen"));

            all.Add(new GBZugriffsrecht(ml.ml_string(900, "Abteilung"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "Abteilung"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1119, "Adresstyp"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "Adresstyp"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1273, "Honorartafel"), getRechteObjektArray(allowed, allowed, allowed, allowed, null, null, null), "Honorartafel"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1263, "Artikelstamm"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, null), "Artikelstamm"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1265, "Computer"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "Computer"));
            all.Add(new GBZugriffsrecht(ml.ml_string(899, "Auftragsart"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, allowed), "Auftragsart"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1530, "Abgabeart"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, allowed), "Abgabeart"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1264, "Bemerkungsart"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "Bemerkungsart"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1251, "Benutzer"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "Benutzer"));
            all.Add(new GBZugriffsrecht("Dokumentbemerkungen", getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "DokumentBemerkung"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1266, "Druckart"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, null), "Druckart"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1259, "Erlösart"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Erlösart"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1267, "Funktion"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "Funktion"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1151, "Firma"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "Firma"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1120, "Gemarkung"), getRechteObjektArray(allowed, allowed, allowed, allowed, null, null, allowed), "Gemarkung"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1260, "Kontenplan"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "Konto"));
            all.Add(new GBZugriffsrecht(ml.ml_string(8753, "Bankkennzeichen"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "Blz"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1261, "Kostenstelle"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "Kostenstelle"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1014, "Mitarbeiter"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, allowed), "Mitarbeiter"));
            all.Add(new GBZugriffsrecht(ml.ml_string(948, "Mitarbeitergruppe"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "Mitarbeitergruppe"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1254, "Stundensatz"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, allowed), "Stundensatz"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1268, "Nebenkostenart"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "Nebenkostenart"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1269, "Nebenkostengruppe"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "Nebenkostengruppe"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1271, "Titel"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "Titel"));
            all.Add(new GBZugriffsrecht("Aufgabengruppe", getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "AufgabenGruppe"));
            all.Add(new GBZugriffsrecht("Aufgabenstatus", getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "AufgabenStatus"));
            all.Add(new GBZugriffsrecht("Ansichten für Auftragsübersichten", getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, null), "AuftragsübersichtAnsicht"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1255, "Tagegeldtarif"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "Tagegeldtarif"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1256, "Tätigkeitsart"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "Tätigkeitsart"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1257, "Trupp"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, allowed), "Trupp"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1272, "Vorgangsart"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "Vorgangsart"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1270, "Statistik-Kurzname"), getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "StatistikKurzname"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1274, "Reiseart"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, allowed), "Reiseart"));
            all.Add(new GBZugriffsrecht("Fahrzeug", getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, allowed), "Kraftfahrzeug"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1275, "Begründung"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, allowed), "Begründung"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1282, "Instrument"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, allowed), "Instrument"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1276, "BeginnEndeOrt"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, allowed), "BeginnEndeOrt"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1277, "Auslagenart"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, allowed), "Auslagenart"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1279, "Termingruppe"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, allowed), "Termingruppe"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1280, "Terminart"), getRechteObjektArray(allowed, allowed, allowed, allowed, allowed, allowed, allowed), "Terminart"));
            all.Add(new GBZugriffsrecht(ml.ml_string(1278, "Ressource"), getRechteObjektArray(allowed, null, allowed, null, allowed, allowed, allowed), "Ressource"));

            all.Add(new GBZugriffsrecht(ml.ml_string(1930, "Sonstiges")));
            all.Add(new GBZugriffsrecht(ml.ml_string(1285, "Erinnerungen"), getRechteObjektArray(allowed, null, null, null, null, null, null), "Erinnerungen"));
            all.Add(new GBZugriffsrecht(ml.ml_string(4794, "UpdateSuche"), getRechteObjektArray(allowed, null, null, null, null, null, null), "UpdateSuche"));
            all.Add(new GBZugriffsrecht("Neuigkeiten", getRechteObjektArray(allowed, null, null, null, null, null, null), "Neuigkeiten"));
            
            // The class name comes from a shared constant instead of a literal.
            all.Add(new GBZugriffsrecht("Druck Manager", getRechteObjektArray(allowed, null, null, null, null, null, null), VELVORA.GEObüro.Contracts.Zugriffsrechte.DruckManager));

            all.Add(new GBZugriffsrecht("Namenszusatz", getRechteObjektArray(allowed, null, allowed, allowed, allowed, allowed, allowed), "Namenszusatz"));

            all.Add(new GBZugriffsrecht("Über GEObüro", getRechteObjektArray(allowed, null, null, null, null, null, null), "ÜberGEObüro"));

            all.Add(new GBZugriffsrecht("Lizenz aktualisieren", getRechteObjektArray(allowed, null, null, null, null, null, null), "LizenzAktualisieren"));

            // A fresh array is built on every call, so each Rechtekonfiguration gets its own
            // GBZugriffsrecht objects.
            return all.ToArray();
        }


        /// <summary>
        /// Zusatzklasse
        /// Der RechteString-Property wird als Trigger benutzt, um festzustellen, ob Änderungen in den Rechten einer Gruppe durchgeführt wurden
        /// </summary>
        [Serializable]
        public class TabControlKonfig : TabControl
        {
            /// <summary>
            /// Named after RechteString, so Windows Forms data binding treats it as that property's
            /// change notification. Raising it makes the binding write the value back, which runs
            /// b_Parse.
            /// </summary>
            public event EventHandler RechteStringChanged;

            private string _rechtestring;

            /// <summary>
            /// Plain storage without notification. Setting it from the binding raises nothing, so
            /// loading a record does not look like an edit.
            /// </summary>
            public string RechteString
            {
                get { return _rechtestring; }
                set { _rechtestring = value; }
            }

            /// <summary>
            /// Public so cm_ItemChanged can signal a change after the grid edited rights.
            /// </summary>
            public void OnRechteStringChanged()
            {
                // Nothing happens while no handler is attached, for example before
                // BindRechteStringToKonfig has run.
                if (RechteStringChanged != null)
                    RechteStringChanged(this, new EventArgs());
            }
        }
        #endregion Nested classes
    }
}
