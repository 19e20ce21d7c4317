/*
 * Holds the settings of one billing Ansatz as bindable properties for a property grid, XML
 * serialization and reports: lock state, tax, billing options, date filter, Nebenkosten and
 * Stunden options, sort settings and XRechnung details. Most setters follow one path. They ignore
 * a value equal to the current one, often let Validating handlers veto the change through
 * OnValidating, then store the value and announce it through OnPropertyChanged.
 * SetRechnungsdatenTables hands in the Nebenkosten and Stunden tables, whose DefaultView drives
 * the row counts and RechnungsbetragStunden. RechnungsbetragStunden prices each visible hours row
 * from the staff-group rates in mitarbeiterGruppen. The constructors prepare options, distribution
 * and defaults, Clone makes a shallow copy, and Dispose only drops references.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Xml.Serialization;
using DevExpress.XtraEditors;
using VELVORA.Core;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.DynamicTypeDescriptor;
using VELVORA.GEObüro;
using VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;
using VELVORA.GEObüro.Abrechnungsmodule.Data;
using VELVORA.GEObüro.Abrechnungsmodule.Forms;
using VELVORA.GEObüro.BL;
using VELVORA.GEObüro.BL.ERechnung;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.Properties;
using VELVORA.GEObüro.Windows.Forms.Components;
using VELVORA.GEObüro.Windows.Forms.Controls;
using VELVORA.GEObüro.Xml;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Abrechnungsmodule.Reports;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
    [ReportElement("Ansatz")]
    public partial class AnsatzKonfigurationen : IRechnungsdatenFilterParameter, INotifyPropertyChanged, IReportData, IDisposable, ICloneable
    {

        #region Fields

        /// <summary>
        /// Backing field of AbschnittIDs; it is null until a first non-null value is assigned
        /// through that property.
        /// </summary>
        private int[] abschnittIDs;
        /// <summary>
        /// Hours table handed in by SetRechnungsdatenTables; its DefaultView decides which rows
        /// Stundenzeilen counts and RechnungsbetragStunden sums. It is null before that call and
        /// after Dispose.
        /// </summary>
        private DataTable stundenTable;
        /// <summary>
        /// Nebenkosten table handed in by SetRechnungsdatenTables; only Nebenkostenzeilen reads it
        /// here, through its DefaultView, and it is null before that call and after Dispose.
        /// </summary>
        private DataTable nebenkostenTable;

        #endregion

        #region Events

        /// <summary>
        /// Ereignis wird ausgelöst bevor eine Eigenschaft geändert wurde.
        /// </summary>
        public event EventHandler<ValidationEventArgs> Validating;

        /// <summary>
        /// Ereignis tritt ein nachdem der Wert einer beliebigen Eigenschaft geanert wurde. 
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        #endregion

        #region Properties

        /// <summary>
        /// Returns the readonly dictionary instance itself, so callers add and remove rate rows
        /// through it. Keys are staff group IDs, and each row needs decimal columns
        /// StundensatzInnen and StundensatzAussen for the hours pricing. It is kept out of the
        /// property grid and XML.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public Dictionary<int, DataRow> MitarbeiterGruppen => mitarbeiterGruppen;

        /// <summary>
        /// Gibt an, ob der Ansatz gesperrt ist. Ist er gesperrt kommt die Benutzeroberfläche im Abrechnungsmodul
        /// in einen schreibgeschützen Modus.
        /// </summary>
        [DefaultValue(false)]
        [ml_Category(2060, "Ansatz")]
        [ml_DisplayName(12339, "Gesperrt")]
        [ml_Description(12340, "Wenn der Ansatz gesperrt ist, kann er nur von Benutzern mit entsprechender Berechtigung bearbeitet werden.")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool Gesperrt
        {
            get { return gesperrt; }
            set
            {
                // Only a real change raises PropertyChanged; unlike most setters in this class, no
                // Validating handler is asked, so the lock cannot be vetoed.
                if (gesperrt != value)
                {
                    gesperrt = value;
                    OnPropertyChanged("Gesperrt");
                }
            }
        }
        private bool gesperrt;

        /// <summary>
        /// Der Umsatzsteuersatz.
        /// </summary>
        [Browsable(false)]
        public string UmsatzsteuerSatz
        {
            get { return umsatzsteuersatz; }
            set
            {
                // Ordinal comparison, so a change in letter case alone counts as a new value and
                // is announced; no validation is done.
                if (!String.Equals(umsatzsteuersatz, value, StringComparison.Ordinal))
                {
                    umsatzsteuersatz = value;
                    OnPropertyChanged("UmsatzsteuerSatz");
                }
            }
        }
        private string umsatzsteuersatz;


        /// <summary>
        /// Die Nummer des aktiven Ansatzes.
        /// </summary>
        [ml_Category(2060, "Ansatz")]
        [ml_DisplayName(4453, "Ansatznummer")]
        [ml_Description(4454, "Die Nummer des aktiven Ansatzes.")]
        [XmlIgnore]
        public int Ansatznummer
        {
            get { return ansatzNummer; }
            set
            {
                // A Validating handler that cancels leaves the old number in place and raises no
                // PropertyChanged, so the caller's assignment is silently dropped. The property is
                // [XmlIgnore] and is not stored with the settings.
                if (!(value == ansatzNummer))
                {
                    if (OnValidating("Ansatznummer", value))
                    {
                        ansatzNummer = value;
                        OnPropertyChanged("Ansatznummer");
                    }
                }
            }
        }
        private int ansatzNummer;

        /// <summary>
        /// Der Name des aktiven Ansatzes.
        /// </summary>
        [ml_Category(2060, "Ansatz")]
        [ml_DisplayName(1633, "Ansatzname")]
        [ml_Description(4455, "Der Name des aktiven Ansatzes.")]
        [XmlIgnore]
        public string Ansatzname
        {
            get { return ansatzName; }
            set
            {
                // String equality here is ordinal, so "Ansatz" and "ansatz" differ and the second
                // assignment goes through validation and notification.
                if (!(ansatzName == value))
                {
                    if (OnValidating("Ansatzname", value))
                    {
                        ansatzName = value;
                        OnPropertyChanged("Ansatzname");
                    }
                }
            }
        }
        private string ansatzName;

        /// <summary>
        /// Die Art der Aufteilung im aktiven Ansatz.
        /// </summary>
        [ml_Category(2060, "Ansatz")]
        [ml_DisplayName(37, "Aufteilung")]
        [ml_Description(4456, "Die Art der Aufteilung im aktiven Ansatz.")]
        [TypeConverter(typeof(AufteilungsartConverter))]
        [DefaultValue(AufteilungsManager.AUFTEILUNGSART.Gesamtsumme)]
        public AufteilungsManager.AUFTEILUNGSART Aufteilungsart
        {
            // There is no backing field in this class: both get and set go to
            // BaseAufteilung.DefaultAufteilungsArt, so the value read here is whatever that member
            // holds at the moment.
            get { return BaseAufteilung.DefaultAufteilungsArt; }
            set
            {
                // The comparison is against BaseAufteilung.DefaultAufteilungsArt, so if that
                // member was changed elsewhere to the value being assigned, nothing is validated
                // or announced.
                if (value != BaseAufteilung.DefaultAufteilungsArt)
                {
                    if (OnValidating("Aufteilungsart", value))
                    {
                        BaseAufteilung.DefaultAufteilungsArt = value;
                        OnPropertyChanged("Aufteilungsart");
                    }
                }
            }
        }

        [ml_Category(2060, "Ansatz")]
        [ml_DisplayName(12448, "Ansatzbaustein")]
        [ml_Description(12449, "Gibt an, ob dieser Ansatz als Ansatzbaustein gespeichert werden soll.")]
        [DefaultValue(false)]
        [TypeConverter(typeof(JaNeinConverter))]
        [XmlIgnore]
        public bool IsVorlage
        {
            get { return isVorlage; }
            set
            {
                if (isVorlage !=value)
                {
                    // Validating handlers receive the property name "Vorlage", while
                    // PropertyChanged reports "IsVorlage"; a handler that filters by name must use
                    // "Vorlage" here.
                    if (OnValidating("Vorlage", value))
                    {
                        isVorlage = value;
                        OnPropertyChanged("IsVorlage");
                    }
                }
            }
        }
        private bool isVorlage;

        [Browsable(false)]
        [DefaultValue(null)]
        public RechnungsAusgabe RechnungsAusgabe
        {
            get { return rechnungsAusgabe; }
            set
            { 
                // The setter compares with the != operator of RechnungsAusgabe; assigning an
                // object that compares equal keeps the stored instance and raises nothing.
                if (rechnungsAusgabe != value)
                {
                    if (OnValidating("RechnungsAusgabe", value))
                    {
                        rechnungsAusgabe = value;
                        OnPropertyChanged("RechnungsAusgabe");
                    }
                }

            }
        }
        private RechnungsAusgabe rechnungsAusgabe;

        /// <summary>
        ///    Gibt an oder legt fest, ob die Umsatzsteuer für alle Artiekl im Ansatz berücksichtigt werden soll.
        /// </summary>
        [Browsable(false)]
        [ReportElement("Umsatzsteuer berücksichtigen")]
        [DefaultValue(true)]
        public bool UstAbrechnen
        {
            get { return ustAbrechnen; }
            set
            {
                if (ustAbrechnen != value)
                {
                    // The field starts at false; [DefaultValue(true)] assigns nothing by itself
                    // and only describes the default to designers and serializers.
                    if (OnValidating("UstAbrechnen", value))
                    {
                        ustAbrechnen = value;
                        OnPropertyChanged("UstAbrechnen");
                    }
                }
            }
        }
        private bool ustAbrechnen;
        /// <summary>
        /// Gibt den für den Ansatz ausgewählten oder einzustellenden Umsatzsteuersatz abrechnen.
        /// </summary>
        [Browsable(false)]
        [ReportElement("Umsatzsteuersatz")]
        public UstSatz UstSatzAuswahl
        {
            get { return ustSatzAuswahl; }
            set
            {
                // The setter compares with the != operator of UstSatz; when equal, no validation
                // runs and no event is raised.
                if (ustSatzAuswahl != value) 
                {
                    if (OnValidating("UstSatzAuswahl", value))
                    {
                        ustSatzAuswahl = value;
                        OnPropertyChanged("UstSatzAuswahl");
                    }
                }
            }
        }

        private UstSatz ustSatzAuswahl;

        [Browsable(false)]
        [DefaultValue(null)]
        [ReportElement("Kostenträgerübersicht")]
        public GBComboBoxKostenträger.KostenträgerItem[] KostenträgerItems
        {
            get { return kostenträgerItems; }
            set
            {
                // Arrays compare by reference, so changing elements of the stored array, or
                // assigning the same array again, raises no PropertyChanged; only a different
                // array instance counts as a change.
                if(kostenträgerItems != value)
                {
                    if (OnValidating("KostenträgerItems", value))
                    {
                        kostenträgerItems = value;
                        OnPropertyChanged("KostenträgerItems");
                    }
                }
            }
        }
        private GBComboBoxKostenträger.KostenträgerItem[] kostenträgerItems;

        /// <summary>
        /// XmlSerializer leaves out a value that equals its [DefaultValue], so a saved Ansatz
        /// carries only the options that differ from these attribute defaults.
        /// </summary>
        [ml_Category(488, "Optionen")]
        [ml_DisplayName(4458, "Unterlagen abrechnen")]
        [ml_Description(4459, "Gibt an ob, Vermessungsunterlagen abgerechnet werden sollen.")]
        [TypeConverter(typeof(UnterlagenConverter))]
        [DefaultValue(Automatik.Nein)]
        [ReportElement("Unterlagen anrechnen")]
        public Automatik UnterlagenAutomatik
        {
            get { return unterlagenAutomatik; }
            set {
                if (unterlagenAutomatik != value)
                {
                    if (OnValidating("UnterlagenAutomatik", value))
                    {
                        unterlagenAutomatik = value;
                        OnPropertyChanged("UnterlagenAutomatik");
                    }
                }
            }
        }
        /// <summary>
        /// Starts at Nein, the same value the [DefaultValue] attribute declares, so an unchanged
        /// instance is not written for this option.
        /// </summary>
        private Automatik unterlagenAutomatik = Automatik.Nein;

        [ml_Category(488, "Optionen")]
        [ml_DisplayName(4460, "Übernahmegebühren abrechnen")]
        [ml_Description(4461, "Gibt an ob, Übernahmegebühren abgerechnet werden sollen.")]
        [TypeConverter(typeof(ÜbernahmeConverter))]
        [DefaultValue(Automatik.Nein)]
        [ReportElement("Übernahmegebühren anrechnen")]
        public Automatik ÜbernahmegebührenAutomatik
        {
            get { return übernahmeAutomatik; }
            set
            {
                if (übernahmeAutomatik != value)
                {
                    if (OnValidating("ÜbernahmegebührenAutomatik", value))
                    {
                        übernahmeAutomatik = value;
                        OnPropertyChanged("ÜbernahmegebührenAutomatik");
                    }
                }
            }
        }
        /// <summary>
        /// Initialized to Nein in line with its [DefaultValue]; Automatik.Nein is 2, so the
        /// explicit initializer is what keeps the field off Kostenordnung, the value 0.
        /// </summary>
        private Automatik übernahmeAutomatik = Automatik.Nein;

        [ml_Category(488, "Optionen")]
        [ml_DisplayName(4462, "ÖRF")]
        [ml_Description(4463, "Zeigt an, ob es sich, je nach den Artikeln im Ansatz um eine öffentlich rechtliche Forderung handelt, oder erzwingt dies.")]
        [TypeConverter(typeof(JaNeinÖRFConverter))]
        [DefaultValue(false)]
        [ReportElement("ÖRF erzwingen")]
        public bool ErzwingeÖRF
        {
            get { return erzwingeÖRF; }
            set
            {
                // Whether the claim is automatic depends on the articles in the Ansatz; this flag
                // only records the override, and a Validating handler can still refuse it.
                if (erzwingeÖRF != value)
                {
                    if (OnValidating("ErzwingeÖRF", value))
                    {
                        erzwingeÖRF = value;
                        OnPropertyChanged("ErzwingeÖRF");
                    }
                }
            }
        }
        private bool erzwingeÖRF;

        [ml_Category(488, "Optionen")]
        [ml_DisplayName(4464, "Positionsnummern hinzufügen")]
        [ml_Description(4465, "Gibt an, ob die Positionsnummern mit ausgegeben werden sollen.")]
        [DefaultValue(false)]
        [TypeConverter(typeof(JaNeinConverter))]
        [ReportElement("Positionsnummern automatisch vergeben")]
        public bool PositionsnummernAutomatik
        {
            get { return positionsnummernAutomatik; }
            set
            {
                if (positionsnummernAutomatik != value)
                {
                    if (OnValidating("PositionsnummernAutomatik", value))
                    {
                        positionsnummernAutomatik = value;
                        OnPropertyChanged("PositionsnummernAutomatik");
                    }
                }
            }
        }
        private bool positionsnummernAutomatik;

        [ml_Category(488, "Optionen")]
        [ml_DisplayName(4466, "Zusammenfassung anzeigen")]
        [ml_Description(4467, "Gibt an, ob die Zusammenfassung angezeigt werden soll.")]
        [DefaultValue(false)]
        [TypeConverter(typeof(JaNeinConverter))]
        [ReportElement("Zusammenfassung ausgeben")]
        public bool Zusammenfassung
        {
            get { return zusammenfassung; }
            set
            {
                if (zusammenfassung != value)
                {
                    if (OnValidating("Zusammenfassung", value))
                    {
                        zusammenfassung = value;
                        OnPropertyChanged("Zusammenfassung");
                    }
                }
            }
        }
        private bool zusammenfassung;

        [ml_Category(488, "Optionen")]
        [ml_DisplayName(4468, "Artikelsummen ausgeben")]
        [ml_Description(4469, "Gibt an, ob die Artikelsummen ausgegeben werden sollen.")]
        [DefaultValue(true)]
        [TypeConverter(typeof(JaNeinConverter))]
        [ReportElement("Artikelsummen ausgeben")]
        public bool ArtikelsummenBilden
        {
            get { return artikelsummenBilden; }
            set
            {
                if (artikelsummenBilden != value)
                {
                    if (OnValidating("ArtikelsummenBilden", value))
                    {
                        artikelsummenBilden = value;
                        OnPropertyChanged("ArtikelsummenBilden");
                    }
                }
            }
        }
        private bool artikelsummenBilden;

        [Browsable(false)]
        [ReportIgnore]
        public bool IsDatumBisSet
        {
            // True once DatumBis holds a date; [ReportIgnore] keeps this helper out of the report
            // data.
            get { return datumBis.HasValue; }
        }

        [Browsable(false)]
        [ReportIgnore]
        public bool IsDatumVonSet
        {
            // True once DatumVon holds a date; with no date the filter has no lower bound.
            get { return datumVon.HasValue; }
        }

        [ml_Category(395, "Filter")]
        [ml_DisplayName(1665, "Datum von")]
        [ml_Description(4357, "Gibt das Datum an von welchem aus die Nebenkosten- und Stundeneinträge berücksichtigt werden sollen.")]
        [DefaultValue(null)]
        [ReportElement("Abrechnungszeitraum von")]
        public DateTime? DatumVon
        {
            get { return datumVon; }
            set
            {
                // Equals on the boxed nullable values treats two nulls, or two identical dates, as
                // equal, so only real changes are announced; this setter asks no Validating
                // handler.
                if (Equals(datumVon, value))
                    return;
                datumVon = value;
                OnPropertyChanged("DatumVon");
            }
        }
        private DateTime? datumVon;

        [ml_Category(395, "Filter")]
        [ml_DisplayName(1666, "Datum bis")]
        [ml_Description(4358, "Gibt das Datum an bis zu welchem die Nebenkosten- und Stundeneinträge berücksichtigt werden sollen.")]
        [DefaultValue(null)]
        [ReportElement("Abrechnungszeitraum bis")]
        public DateTime? DatumBis
        {
            get { return datumBis; }
            set
            {
                // Same rule as DatumVon: null stands for no upper bound, and setting an identical
                // date raises nothing.
                if (Equals(datumBis, value))
                    return;
                datumBis = value;
                OnPropertyChanged("DatumBis");
            }
        }
        private DateTime? datumBis;

        /// <summary>
        /// Shown through AnrechnenAbrechnenConverter, which inverts the display: true means the
        /// costs are charged and appears as "Nein" under this display name. Choosing "Ja" stores
        /// false and the selected costs are only flagged as billed.
        /// </summary>
        [ml_Category(33, "Nebenkosten")]
        [DisplayName("Auswahl ausschließlich auf \"Abgerechnet\" setzen")]
        [ml_Description(4470, "Gibt an, ob die ausgewählten Nebenkosten angerechnet werden sollen oder ob sie nur auf abgerechnet gesetzt werden sollen, ohne in der Rechnung zu erscheinen.")]
        [TypeConverter(typeof(AnrechnenAbrechnenConverter))]
        [DefaultValue(true)]
        [ReportElement("Nebenkosten anrechnen")]
        public bool NebenkostenAnrechnen
        {
            get { return nebenkostenAnrechnen; }
            set
            {
                if (nebenkostenAnrechnen != value)
                {
                    if (OnValidating("NebenkostenAnrechnen", value))
                    {
                        nebenkostenAnrechnen = value;
                        OnPropertyChanged("NebenkostenAnrechnen");
                    }
                }
            }
        }
        private bool nebenkostenAnrechnen;

        [ml_Category(33, "Nebenkosten")]
        [ml_DisplayName(4471, "Abgerechnet-Flag setzen")]
        [ml_Description(4472, "Beim Schreiben der Rechnung werden alle noch freien (nicht ausgewählten) gefilterten Nebenkosten abgerechnet gesetzt.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        [ReportElement("Nebenkosten automatisch zuweisen (Abgerechnet-Flag setzen)")]
        public bool Nebenkostenautomatik
        {
            get { return nebenkostenautomatik; }
            set
            {
                if (nebenkostenautomatik != value)
                {
                    // Only the stored flag changes here; the billed marks are set when the invoice
                    // is written, as the description says.
                    if (OnValidating("Nebenkostenautomatik", value))
                    {
                        nebenkostenautomatik = value;
                        OnPropertyChanged("Nebenkostenautomatik");
                    }
                }
            }
        }
        private bool nebenkostenautomatik;


        [ml_Category(33, "Nebenkosten")]
        [ml_DisplayName(4474, "Automatische Nebenkostenauswahl")]
        [ml_Description(4475, "Legt fest wann die Nebenkosten automatisch für den Ansatz ausgewählt werden.")]
        [DefaultValue(AutoAuswahl.Nein)]
        public AutoAuswahl NebenkostenAutoAuswahl
        {
            get { return nebenkostenAutoAuswahl; }
            set
            {
                // The three AutoAuswahl properties skip Validating entirely; any different value
                // is stored and announced at once.
                if (nebenkostenAutoAuswahl == value)
                    return;

                // AutoAuswahl.Ja is 0, so this field holds Ja until something assigns it.
                nebenkostenAutoAuswahl = value;
                OnPropertyChanged("NebenkostenAutoAuswahl");
            }
        }
        private AutoAuswahl nebenkostenAutoAuswahl;

        [ml_Category(33, "Nebenkosten")]
        [ml_DisplayName(12450, "Übernahmegebühren zuweisen")]
        [ml_Description(12451, "Legt fest ob die Übernahmegebühren aus Nebenkosten automatisch für den Ansatz ausgewählt werden.")]
        [DefaultValue(AutoAuswahl.Nein)]
        public AutoAuswahl NebenkostenAutoÜbernahmegebühr
        {
            get { return nebenkostenAutoÜbernahmegebühr; }
            set
            {
                if (nebenkostenAutoÜbernahmegebühr == value)
                    return;

                nebenkostenAutoÜbernahmegebühr = value;
                OnPropertyChanged("NebenkostenAutoÜbernahmegebühr");
            }
        }
        private AutoAuswahl nebenkostenAutoÜbernahmegebühr;

        [ml_Category(33, "Nebenkosten")]
        [ml_DisplayName(12452, "Unterlagen zuweisen")]
        [ml_Description(12453, "Legt fest ob die Unterlagengebühren aus Nebenkosten automatisch für den Ansatz ausgewählt werden.")]
        [DefaultValue(AutoAuswahl.Nein)]
        public AutoAuswahl NebenkostenAutoUnterlagen
        {
            get { return nebenkostenAutoUnterlagen; }
            set
            {
                if (nebenkostenAutoUnterlagen == value)
                    return;

                nebenkostenAutoUnterlagen = value;
                OnPropertyChanged("NebenkostenAutoUnterlagen");
            }
        }
        private AutoAuswahl nebenkostenAutoUnterlagen;

        [ml_Category(33, "Nebenkosten")]
        [ml_DisplayName(4476, "Zeilenanzahl")]
        [ml_Description(4477, "Gibt an wieviele Nebenkosteneinträge insgesamt vorhanden sind.")]
        public int? Nebenkostenzeilen
        {
            get
            {
                // Counts the rows the DefaultView shows, so rows hidden by its RowFilter or
                // RowStateFilter are not included. Null, not 0, means no table has been handed in,
                // which the grid can show as empty.
                if (nebenkostenTable != null)
                    return nebenkostenTable.DefaultView.Count;
                return null;
            }
        }

        [ml_Category(33, "Nebenkosten")]
        [ml_DisplayName(4478, "Sortierspalte")]
        [ml_Description(4479, "Gibt die Spalte an, nach der die Nebenkosten Sortiert werden.")]
        [Browsable(true)]
        public string NebenkostenAnzeigeSortierspaltenName
        {
            get
            {
                // Culture-aware compare against the text "Ascending"; any other value, including
                // null, reads as descending. For example column "Datum" with order "Ascending"
                // gives "Datum (aufsteigend)", with order null "Datum (absteigend)".
                string sortOrder = String.Compare(NebenkostenSortOrder, System.Windows.Forms.SortOrder.Ascending.ToString()) == 0
                                       ? "aufsteigend"
                                       : "absteigend";
                // Without a column name the result is empty whatever the order says.
                if (!string.IsNullOrEmpty(NebenkostenSortierspaltenName))
                    return String.Format("{0} ({1})", NebenkostenSortierspaltenName, sortOrder);
                return "";
            }
        }

        [ml_Category(33, "Nebenkosten")]
        [DefaultValue(null)]
        [Browsable(false)]
        public string NebenkostenSortierspaltenName
        {
            get { return nebenkostenSortierspaltenName; }
            set
            {
                if (string.Equals(nebenkostenSortierspaltenName, value, StringComparison.Ordinal))
                    return;
                nebenkostenSortierspaltenName = value;
                // The display text derives from this value, so both names are raised to keep a
                // bound grid in step.
                OnPropertyChanged("NebenkostenAnzeigeSortierspaltenName");
                OnPropertyChanged("NebenkostenSortierspaltenName");
            }
        }
        private string nebenkostenSortierspaltenName;

        /// <summary>
        /// Backing field of NebenkostenSortierspalte; it is public, so a direct write skips that
        /// property's Validating check and PropertyChanged.
        /// </summary>
        public string nebenkostenSortierspalte;

        [ml_Category(33, "Nebenkosten")]
        [DefaultValue(null)]
        [Browsable(false)]
        public string NebenkostenSortierspalte
        {
            get { return nebenkostenSortierspalte; }
            set
            {
                // String != compares contents ordinally, so only a different text, or a change to
                // or from null, goes on to validation.
                if (nebenkostenSortierspalte != value)
                {
                    if (OnValidating("NebenkostenSortierspalte", value))
                    {
                        nebenkostenSortierspalte = value;
                        OnPropertyChanged("NebenkostenSortierspalte");
                    }
                }
            }
        }

        [ml_Category(33, "Nebenkosten")]
        [DefaultValue(null)]
        [Browsable(false)]
        public string NebenkostenSortOrder
        {
            get { return nebenkostenSortOrder; }
            set
            {
                if (string.Equals(nebenkostenSortOrder, value, StringComparison.Ordinal))
                    return;
                nebenkostenSortOrder = value;
                // The display text includes the sort direction, so it is announced before the
                // order itself.
                OnPropertyChanged("NebenkostenAnzeigeSortierspaltenName");
                OnPropertyChanged("NebenkostenSortOrder");
            }
        }
        private string nebenkostenSortOrder;


        [ml_Category(153, "Stunden")]
        [ml_DisplayName(4471, "Abgerechnet-Flag setzen")]
        [ml_Description(4480, "Beim Schreiben der Rechnung werden alle noch freien (nicht ausgewählten) gefilterten Stunden auf abgerechnet gesetzt.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        [ReportElement("Stunden automatisch zuweisen")]
        public bool Stundenautomatik
        {
            // Only the stored flag changes here; marking the remaining free, filtered hours as
            // billed happens when the invoice is written.
            get { return stundenautomatik; }
            set
            {
                if (stundenautomatik != value)
                {
                    if (OnValidating("Stundenautomatik", value))
                    {
                        stundenautomatik = value;
                        OnPropertyChanged("Stundenautomatik");
                    }
                }
            }
        }
        private bool stundenautomatik;

        [ml_Category(153, "Stunden")]
        [ml_DisplayName(4481, "Rechnungsbetrag aus Stunden")]
        [ml_Description(4482, "Gibt den Wert an, der sich aus den dem Ansatz zugeordneten Stunden, multipliziert mit dem installierten Stundensatz aus der Mitarbeitergruppe der Kostenordnung, ergibt.")]
        [TypeConverter(typeof(Parameter.GEObüroEinstellungen.MoneyConverter))]
        [XmlIgnore]
        public decimal RechnungsbetragStunden
        {
            // Recomputed on every read from the current hours view, so it raises no
            // PropertyChanged of its own; a grid shows a new sum only after it re-reads the
            // property.
            get { return GetRechnungsbetragStundenGesamt(); }
        }


        [ml_Category(153, "Stunden")]
        [ml_DisplayName(4476, "Zeilenanzahl")]
        [ml_Description(4483, "Gibt an wieviele Stundeneinträge insgesamt vorhanden sind.")]
        public int? Stundenzeilen
        {
            get { 
                // Same rule as Nebenkostenzeilen: visible rows of the DefaultView, or null while
                // no hours table is set.
                if (stundenTable != null)
                    return stundenTable.DefaultView.Count;
                return null;
            }
        }
        #endregion

        #region IRechnungsdatenFilterParameter

        [Browsable(false)]
        [DefaultValue(-1)]
        public object Adresse
        {
            get { return adresse; }
            set {
                // object.Equals compares boxed values by content, so assigning a boxed 5 when a
                // boxed 5 is stored raises nothing. A boxed 5 of a different numeric type counts
                // as a change.
                if (object.Equals(adresse, value))
                    return;

                adresse = value;
                OnPropertyChanged("Adresse");
            }
        }
        private object adresse;

        [Browsable(false)]
        [DefaultValue(null)]
        public AnteilsAufteilung Aufteilung
        {
            get { return aufteilung; }
            set
            {
                // AnteilsAufteilung uses object.Equals here, meaning its own Equals where it
                // overrides one, otherwise reference identity.
                if (object.Equals(aufteilung, value))
                    return;

                aufteilung = value;
                OnPropertyChanged("Aufteilung");
            }
        }
        private AnteilsAufteilung aufteilung;

        [Browsable(false)]
        [DefaultValue(null)]
        public int[] AbschnittIDs
        {
            get { return abschnittIDs; }
            set
            {
                // For arrays object.Equals is reference identity, so a new array with the same IDs
                // still counts as a change and is announced.
                if (object.Equals(abschnittIDs, value))
                    return;

                abschnittIDs = value;
                OnPropertyChanged("AbschnittIDs");

                // The first real change is also copied into AlteAbschnittIDs, and the flag then
                // stays false for the life of the instance. Example: set {1,2}, then {3}, and
                // AlteAbschnittIDs keeps {1,2}. Assigning null to an unset property returns early
                // and leaves the flag armed.
                if (abschnitteSpeichern)
                {
                    abschnitteSpeichern = false;
                    AlteAbschnittIDs = value;
                }
            }
        }
        /// <summary>
        /// Starts true and is cleared by the first change of AbschnittIDs; Clone copies its current
        /// state into the copy.
        /// </summary>
        private bool abschnitteSpeichern = true;

        [Browsable(false)]
        [XmlIgnore]
        [DefaultValue(null)]
        public int[] AlteAbschnittIDs
        {
            get { return alteAbschnittIDs; }
            // Private setter: only the first change of AbschnittIDs writes it. It is [XmlIgnore]
            // and so never read from or written to XML.
            private set
            {
                if (object.Equals(alteAbschnittIDs, value))
                    return;

                alteAbschnittIDs = value;
                OnPropertyChanged("AlteAbschnittIDs");
            }
        }
        private int[] alteAbschnittIDs;

        [Browsable(false)]
        [DefaultValue(null)]
        public AbrechnungsmodulOptionen AnsatzOptionen
        {
            get { return ansatzOptionen; }
            set {
                // The constructor assigns a fresh AbrechnungsmodulOptionen, so this is null only
                // in design mode, after Dispose or after an explicit null assignment.
                if (object.Equals(ansatzOptionen, value))
                    return;

                ansatzOptionen = value;
                OnPropertyChanged("AnsatzOptionen");
            }
        }
        private AbrechnungsmodulOptionen ansatzOptionen;

        [Browsable(false)]
        [DefaultValue(null)]
        [ReportIgnore]
        public string KopfAusgabe
        {
            get { return kopfAusgabe; }
            set
            {
                // Ordinal comparison, so any difference in the header text, case included, is a
                // change; no validation runs for the header or footer text.
                if (string.Equals(kopfAusgabe, value, StringComparison.Ordinal))
                    return;

                kopfAusgabe = value;
                OnPropertyChanged("KopfAusgabe");
            }
        }
        private string kopfAusgabe;

        [Browsable(false)]
        [DefaultValue(null)]
        [ReportIgnore]
        public string FussAusgabe
        {
            get { return fussAusgabe; }
            set
            {
                if (string.Equals(fussAusgabe, value, StringComparison.Ordinal))
                    return;

                fussAusgabe = value;
                OnPropertyChanged("FussAusgabe");
            }
        }
        private string fussAusgabe;

        [Browsable(false)]
        [DefaultValue(null)]
        [ReportIgnore]
        public List<ModulOptionsItem> ModulOptionen
        {
            get { return modulOptionen; }
            set
            {
                // The field starts with an empty list rather than null. Comparison is by
                // reference, so adding items to the stored list raises no PropertyChanged here.
                if (object.Equals(modulOptionen, value))
                    return;

                modulOptionen = value;
                OnPropertyChanged("ModulOptionen");
            }
        }
        private List<ModulOptionsItem> modulOptionen = new List<ModulOptionsItem>();

        [Browsable(false)]
        [ReportIgnore]
        public int? RechnungsdatenArtikelstammID
        {
            // Always null for an Ansatz, whatever else is set.
            get { return null; }
        }

        [Browsable(false)]
        [DefaultValue(null)]
        public string XRechnungBestellnummer
        {
            get { return xRechnungBestellnummer; }
            set { 
                // All XRechnung text setters compare ordinally, skip validation, and notify only
                // on a real change.
                if (String.Equals(xRechnungBestellnummer, value, StringComparison.Ordinal))
                    return;

                xRechnungBestellnummer = value;
                OnPropertyChanged("XRechnungBestellnummer");
            }
        }
        private string xRechnungBestellnummer;

        [Browsable(false)]
        [DefaultValue(null)]
        public string XRechnungVertragsnummer
        {
            get { return xRechnungVertragsnummer; }
            set { 
                if (String.Equals(xRechnungVertragsnummer, value, StringComparison.Ordinal))
                    return;

                xRechnungVertragsnummer = value;
                OnPropertyChanged("XRechnungVertragsnummer");
            }
        }
        private string xRechnungVertragsnummer;

        [Browsable(false)]
        [DefaultValue(null)]
        public string XRechnungAuftragsnummer
        {
            get { return xRechnungAuftragsnummer; }
            set { 
                if (String.Equals(xRechnungAuftragsnummer, value, StringComparison.Ordinal))
                    return;

                xRechnungAuftragsnummer = value;
                OnPropertyChanged("XRechnungAuftragsnummer");
            }
        }
        private string xRechnungAuftragsnummer;

        [Browsable(false)]
        [DefaultValue(null)]
        public XRechnungBemerkungsart? XRechnungBemerkungsart
        {
            get { return xRechnungBemerkungsart; }
            set { 
                // Nullable.Equals treats null and null as equal and otherwise compares the enum
                // values.
                if (Nullable.Equals(xRechnungBemerkungsart, value))
                    return;

                xRechnungBemerkungsart = value;
                OnPropertyChanged("XRechnungBemerkungsart");
            }
        }
        private XRechnungBemerkungsart? xRechnungBemerkungsart;

        [Browsable(false)]
        [DefaultValue(null)]
        public string XRechnungBemerkung
        {
            get { return xRechnungBemerkung; }
            set { 
                if (String.Equals(xRechnungBemerkung, value, StringComparison.Ordinal))
                    return;

                xRechnungBemerkung = value;
                OnPropertyChanged("XRechnungBemerkung");
            }
        }
        private string xRechnungBemerkung;

        [Browsable(false)]
        [DefaultValue(null)]
        public string XRechnungZahlungsbedingungen
        {
            get { return xRechnungZahlungsbedingungen; }
            set { 
                if (String.Equals(xRechnungZahlungsbedingungen, value, StringComparison.Ordinal))
                    return;

                xRechnungZahlungsbedingungen = value;
                OnPropertyChanged("XRechnungZahlungsbedingungen");
            }
        }
        private string xRechnungZahlungsbedingungen;

        [Browsable(false)]
        [DefaultValue(null)]
        public string XRechnungVerwendungszweck
        {
            get { return xRechnungVerwendungszweck; }
            set {
                if (String.Equals(xRechnungVerwendungszweck, value, StringComparison.Ordinal))
                    return;

                xRechnungVerwendungszweck = value;
                OnPropertyChanged("XRechnungVerwendungszweck");
            }
        }
        private string xRechnungVerwendungszweck;

        [Browsable(false)]
        [DefaultValue(null)]
        [ReportElement("Abrechnungszeitraum von")]
        public DateTime? XRechnungAbrechnungszeitraumVon
        {
            get { return xRechnungAbrechnungszeitraumVon; }
            set {
                // Kept apart from DatumVon: setting one leaves the other unchanged, although both
                // report under the same element name.
                if (Nullable.Equals(xRechnungAbrechnungszeitraumVon, value))
                    return;

                xRechnungAbrechnungszeitraumVon = value;
                OnPropertyChanged("XRechnungAbrechnungszeitraumVon");
            }
        }
        private DateTime? xRechnungAbrechnungszeitraumVon;

        [Browsable(false)]
        [DefaultValue(null)]
        [ReportElement("Abrechnungszeitraum bis")]
        public DateTime? XRechnungAbrechnungszeitraumBis
        {
            get { return xRechnungAbrechnungszeitraumBis; }
            set { 
                if (Nullable.Equals(xRechnungAbrechnungszeitraumBis, value))
                    return;

                xRechnungAbrechnungszeitraumBis = value;
                OnPropertyChanged("XRechnungAbrechnungszeitraumBis");
            }
        }
        private DateTime? xRechnungAbrechnungszeitraumBis;

        [Browsable(false)]
        [DefaultValue(null)]
        public int XRechnungSellerAdressId
        {
            get { return xRechnungSellerAdressId; }
            set { 
                // Starts at 0 and holds 0 until something assigns an ID.
                if (xRechnungSellerAdressId == value)
                    return;

                xRechnungSellerAdressId = value;
                OnPropertyChanged("XRechnungSellerAdressId");
            }
        }
        private int xRechnungSellerAdressId;

        #endregion
        
        #region .ctors
        

        /// <summary>
        /// Runs the parameterless constructor first and then copies the shared static DefaultValues
        /// onto this instance through DefaultValuesAssigner.Set. In design mode the chained
        /// constructor returns early, but this copy still runs.
        /// </summary>
        public AnsatzKonfigurationen(bool withDefaultValues) : this()
        {
            //manuelle Initialisierung der Voreinstellung durch den Benutzer
            if (withDefaultValues)
                DefaultValuesAssigner.Set(DefaultValues, this);

        }

        public AnsatzKonfigurationen()
        {
            // In design mode the whole setup is skipped, so AnsatzOptionen, Aufteilung and
            // XRechnungVerwendungszweck stay null.
            if (Designer.DesignMode)
                return;

            // InitDefaults runs before the assignments below, so for AnsatzOptionen, Aufteilung
            // and XRechnungVerwendungszweck the following lines decide the final value.
            global::Initializer.InitDefaults(this);
            AnsatzOptionen = new AbrechnungsmodulOptionen();
            Aufteilung = new AnteilsAufteilung();
            VELVORA.Core.Forms.DynamicTypeDescriptor.TypeDescriptor.IntallTypeDescriptor(this);
            // The value comes from XRechnungController.BT83BuchzeichenVerwendungszweck and can be
            // overwritten by the DefaultValues copy or by a later assignment.
            XRechnungVerwendungszweck = XRechnungController.BT83BuchzeichenVerwendungszweck;
        }

        #endregion

        #region Methods

        private decimal GetRechnungsbetragStunden(float hours, int mitarbeiterGruppenId, bool aussen)
        {
            // An empty dictionary yields 0 for every row. A filled dictionary without the given
            // group ID throws KeyNotFoundException, and a DBNull rate fails the decimal cast.
            if (mitarbeiterGruppen.Count > 0)
            {
                // Outside work takes the StundensatzAussen column and inside work
                // StundensatzInnen.
                string spaltenName = aussen ? "StundensatzAussen" : "StundensatzInnen";

                decimal stundensatz = (decimal)mitarbeiterGruppen[mitarbeiterGruppenId][spaltenName];
                // The float hours are converted to decimal before multiplying. For example 2.5
                // hours at an outside rate of 80 give 200.
                return (decimal)hours * stundensatz;
            }

            return decimal.Zero;
            
        }

        /// <summary>
        /// One row of the hours table: its duration at the rate of the staff group it is billed as
        /// (the "abrechnen als" group where set), inside or outside.
        /// </summary>
        private decimal GetRechnungsbetragStunden(DataRow row)
        {
            // The billed-as group wins only when that column exists and is not DBNull; otherwise
            // the row's own #Mitarbeitergruppe is used. Example: own group 3 with billed-as 5 is
            // priced at group 5's rate.
            object gruppe = row.Table.Columns.Contains("#Mitarbeitergruppe#abrechnen_als") && !(row["#Mitarbeitergruppe#abrechnen_als"] is DBNull)
                ? row["#Mitarbeitergruppe#abrechnen_als"]
                : row["#Mitarbeitergruppe"];
            // true.Equals is only true for a boxed bool true, so DBNull or a numeric 1 in "aussen"
            // is priced at the inside rate; a DBNull duration makes Convert.ToSingle throw.
            return GetRechnungsbetragStunden(Convert.ToSingle(row["_Ist#Dauer"]), Convert.ToInt32(gruppe), true.Equals(row["aussen"]));
        }

        /// <summary>
        /// Gibt den gesamten Rechnungsbetrag für Stunden aus.
        /// </summary>
        private decimal GetRechnungsbetragStundenGesamt()
        {
            // Without an hours table the total stays 0.
            decimal rechnungsbetragStunden = decimal.Zero;

            if (stundenTable != null && stundenTable.DefaultView != null)
            {
                // ToTable copies only the rows the DefaultView currently shows, in its sort order,
                // so the sum follows the active filter. Example: 2 h at an inside rate of 60 and 1
                // h at an outside rate of 80 give 200.
                DataTable dataTable = stundenTable.DefaultView.ToTable();

                foreach (DataRow drv in dataTable.Rows)
                {
                    rechnungsbetragStunden += GetRechnungsbetragStunden(drv);
                }
            }

            return rechnungsbetragStunden;
        }

        public void SetRechnungsdatenTables(DataTable Nebenkostentable, DataTable Stundentable)
        {
            // Only references are stored; later edits to these tables show in the counts and the
            // hours total, and no PropertyChanged is raised for them.
            this.nebenkostenTable = Nebenkostentable;
            this.stundenTable = Stundentable;
        }

        #endregion

        #region OnEvents
        /// <summary>
        /// Löst das PropertyChanged-Event aus.
        /// </summary>
        /// <param name="propertyName">Der Name der geänderten Eigenschaft.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscriber nothing happens.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Löst das Validating-Event aus.
        /// </summary>
        private bool OnValidating(string property, object value)
        {
            // With no Validating subscriber every change is allowed.
            bool result = true;
            if (Validating != null)
            {
                // All handlers share one event args object, so a later handler can reset Cancel
                // set by an earlier one; the value after the last handler decides.
                ValidationEventArgs e = new ValidationEventArgs(property, value);
                Validating(this, e);
                result = !e.Cancel;
            }

            return result;
        }

        #endregion


        #region IDisposable Members

        public void Dispose()
        {
            // SuppressFinalize keeps the finalizer from running Dispose(false) again for this
            // object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Set after the first Dispose call so later calls skip the clean-up block.
        /// </summary>
        bool disposed;
        /// <summary>
        /// The reference is readonly, but the rows in it can be changed through MitarbeiterGruppen
        /// at any time.
        /// </summary>
        readonly Dictionary<int, DataRow> mitarbeiterGruppen = new Dictionary<int, DataRow>();

        private void Dispose(bool disposing)
        {
            // Clean-up only drops references; the DataTables themselves are neither disposed nor
            // cleared, so other holders can keep using them.
            if (!disposed)
            {
                if (this.stundenTable != null)
                    this.stundenTable = null;

                if (this.nebenkostenTable != null)
                    this.nebenkostenTable = null;

                if (this.kostenträgerItems != null)
                    this.kostenträgerItems = null;

                // Going through the property raises PropertyChanged("AnsatzOptionen") during an
                // explicit Dispose, unlike the fields cleared above. The finalizer skips it.
                if (disposing && AnsatzOptionen != null)
                    AnsatzOptionen = null;
            }
            // Reached on every call, including repeated ones, so disposed only ever moves from
            // false to true.
            disposed = true;
        }

        ~AnsatzKonfigurationen()
        {
            // Runs only if Dispose was never called, and then skips the AnsatzOptionen reset.
            Dispose(false);
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // Shallow copy. The tables, mitarbeiterGruppen, arrays, ModulOptionen list, options
            // and distribution objects are shared with the original, as are the PropertyChanged
            // and Validating subscribers, because event fields are copied too.
            return this.MemberwiseClone();
        }

        #endregion

        /// <summary>
        /// Enthält die Voreinstellungswerte des Ansatzes.
        /// </summary>
        public static readonly Dictionary<string, object> DefaultValues = new Dictionary<string, object>();


        #region Converter

        /// <summary>
        /// Shows a bool the other way round from JaNeinConverter, as used by NebenkostenAnrechnen:
        /// true is displayed as "Nein" and false as "Ja".
        /// </summary>
        public class AnrechnenAbrechnenConverter : JaNeinConverter
        {
            #region TypeConverter Overrides

            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
            {
                if (destinationType == typeof(string))
                {
                    // Any value whose text is "true" in any case becomes "Nein", anything else
                    // "Ja"; a null value throws NullReferenceException.
                    if (value.ToString().ToLower() == "true")
                        return "Nein";

                    return "Ja";
                }
                else if (destinationType == typeof(bool))
                {
                    // Only the exact text "Nein" maps back to true; "Ja", "nein" and any other
                    // text give false.
                    if (value.ToString() == "Nein")
                        return true;

                    return false;
                }
                return base.ConvertTo(context, culture, value, destinationType);
            }

            public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
            {
                // A string is mapped back without calling the base converter: "Nein" gives true
                // and every other string false, so "Ja" round-trips to false. Other value types go
                // to JaNeinConverter.
                if (value.GetType() == typeof(string))
                {
                    if (value.ToString() == "Nein")
                        value = true;
                    else
                        value = false;

                    return value;
                }
                return base.ConvertFrom(context, culture, value);
            }

            #endregion
        }

        #endregion
        /// <summary>
        /// Ja is 0, the value an AutoAuswahl field holds until assigned; Neu limits automatic
        /// selection to new Ansätze.
        /// </summary>
        [TypeConverter(typeof(GenericEnumConverter))]
        public enum AutoAuswahl
        {
            [ml_Description(1804, "Ja")]
            Ja = 0,

            [ml_Description(1805, "Nein")]
            Nein = 1,
            [ml_Description(4473, "Nur bei neuen Ansätzen")]
            Neu = 2
        }
        /// <summary>
        /// Nein is 2 and Kostenordnung 0, so fields of this type need the explicit initializers
        /// shown above to start at Nein.
        /// </summary>
        [TypeConverter(typeof(GenericEnumConverter))]
        public enum Automatik
        {
            [ml_Description(5766, "Kostenordnung")]
            Kostenordnung = 0,

            [ml_Description(33, "Nebenkosten")]
            Nebenkosten = 1,

            [ml_Description(1805, "Nein")]
            Nein = 2
        }
    }
}
