using System;
using System.ComponentModel;
using VELVORA.GEObüro;
using VELVORA.GEObüro.IO.SFibuExport;
using VELVORA.GEObüro.ML;
using VELVORA.Core.Forms;
using VELVORA.Core.ComponentModel;
using VELVORA.Core.Data;
using VELVORA.Core.BL;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using SqlKata;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    /// <summary>
    /// Diese Klasse enthält die Parameter für das SAP-Format.
    /// </summary>
    public class SAPEinstellungen : BaseEinstellungen, ISAPEinstellungen
    {
        private string systemnr = string.Empty;
        /// <summary>
        /// Nummer des SAP-Systems (optional)
        /// </summary>
        [ml_Description(5559, "Nummer des SAP-Systems (optional)")]
        public string Systemnr
        {
            get
            {
                return systemnr;
            }
            set
            {
                this.systemnr = value;
            }
        }

        private string dateiname = string.Empty;
        /// <summary>
        /// Angabe des Formats für den SAP Dateinamen. Bei einem leeren Format wird der Standard-Wert eingestellt.
        /// </summary>
        [ml_Description(5560, "Angabe des Formats für den SAP Dateinamen. Bei einem leeren Format wird der Standard-Wert eingestellt.")]
        public string Dateiname
        {
            get
            {
                // An empty file name format returns the default SAP pattern without saving it;
                // null is passed through.
                if (dateiname == string.Empty)
                {
                    return @"DSDEyyyynnnGEO$.\tx\t";
                }
                return dateiname;
            }
            set
            {
                this.dateiname = value;
            }
        }

        /// <summary>
        /// stellt ein, dass bei jeder Rechnung ein neues Buchungszeichen gebildet wird
        /// </summary>
        [ml_DisplayName(5499, "Fortlaufendes Buchungszeichen")]
        [ml_Description(5500, "bewirkt, dass für jede Rechnung ein neues Buchungszeichen vergeben wird. Normalerweise erhält jeder Kostenträger ein festes Buchungszeichen, das bei Folgerechnungen immer wieder verwendet wird.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool FortlaufendesBuchungszeichen { get; set; }

        /// <summary>
        /// ermöglicht die manuelle Auswahl der Abgabeart, wenn auch die Einstellung 'fortlaufendes Buchungszeichen' aktiv ist
        /// </summary>
        [ml_DisplayName(4447, "Abgabeart wählen")]
        [TypeConverter(typeof(JaNeinConverter))]
        [ml_Description(5501, "ermöglicht die manuelle Auswahl der Abgabeart, wenn auch die Einstellung 'fortlaufendes Buchungszeichen' aktiv ist")]
        [DefaultValue(false)]
        public bool AbgabeartWählen { get; set; }

        private string gerätenummer;
        /// <summary>
        /// Angabe der 3-stelligen Gerätenummer.
        /// </summary>
        [ml_DisplayName(5561, "Gerätenummer")]
        [ml_Description(5562, "Angabe der 3-stelligen Gerätenummer.")]
        public string Gerätenummer
        {
            get
            {
                // The key is "GERAETENUM" with no umlaut, unlike the property name; keep it
                // unchanged when renaming.
                evtlConvert(ref gerätenummer, "GERAETENUM");
                return gerätenummer;
            }
            set
            {
                this.gerätenummer = value;
            }
        }

        /// <summary>
        /// Addresses changed before this date are always sent to SAP as new, even if invoices with
        /// booking marks already exist.
        /// </summary>
        private DateTime ersteDatenAbgabe = new DateTime(2006, 3, 1);
        /// <summary>
        /// Wenn Adressen mit einem Änderungsdatum exportiert werden, das vor diesem Datum liegt, werden sie auf jeden Fall als neue Adresse an SAP übergeben; auch wenn es schon Rechnungen mit Buchungszeichen vor diesem Datum gibt.
        /// </summary>
        [ml_DisplayName(5002, "erste Datenabgabe")]
        [ml_Description(5505, "wenn Adressen mit einem Änderungsdatum exportiert werden, das vor diesem Datum liegt, werden sie auf jeden Fall als neue Adresse an SAP übergeben; auch wenn es schon Rechnungen mit Buchungszeichen vor diesem Datum gibt.")]
        public DateTime ErsteDatenAbgabe
        {
            get
            {
                return this.ersteDatenAbgabe;
            }
            set
            {
                this.ersteDatenAbgabe = value;
            }
        }

        private string ortskennziffer;
        /// <summary>
        /// Angabe der 4-stelligen Ortskennziffer.
        /// </summary>
        [ml_DisplayName(4544, "Ortskennziffer")]
        [ml_Description(4545, "Angabe der 4-stelligen Ortskennziffer.")]
        public string Ortskennziffer
        {
            get
            {
                evtlConvert(ref ortskennziffer, "ORTSKENNZIFFER");
                return ortskennziffer;
            }
            set
            {
                this.ortskennziffer = value;
            }
        }

        private string buchungskreis = string.Empty;
        /// <summary>
        /// 4-stellige Angabe des Buchungskreises; standard: leer
        /// </summary>
        [ml_Description(5512, "4-stellige Angabe des Buchungskreises; standard: leer")]
        public string Buchungskreis
        {
            get
            {
                return this.buchungskreis;
            }
            set
            {
                this.buchungskreis = value;
            }
        }

        private string adressNummernBasis;
        /// <summary>
        /// (max. 6 Stellen) wird beim Bilden des Buchungszeichens auf die ID der Adresse addiert. So können bereits bestehende Buchungszeichen übersprungen werden.
        /// </summary>
        [ml_DisplayName(4555, "Adressnummernbasis")]
        [ml_Description(5513, "(max. 6 Stellen) wird beim Bilden des Buchungszeichens auf die ID der Adresse addiert. So können bereits bestehende Buchungszeichen übersprungen werden.")]
        public string AdressNummernBasis
        {
            get
            {
                return adressNummernBasis;
            }
            set
            {
                this.adressNummernBasis = value;
            }
        }

        private string rechnumvorsatz;
        /// <summary>
        /// hier können Sie einen konstanten Wert einstellen, der als Maske jeder Rechnungsnummer überlagert wird
        /// </summary>
        [ml_DisplayName(5514, "Rechnungsnummernvorsatz")]
        [ml_Description(5515, "hier können Sie einen konstanten Wert einstellen, der als Maske jeder Rechnungsnummer überlagert wird")]
        public string Rechnumvorsatz
        {
            get
            {
                evtlConvert(ref rechnumvorsatz, "RECHNUMVORSATZ");
                return rechnumvorsatz;
            }
            set
            {
                this.rechnumvorsatz = value;
            }
        }

        private bool umsatzsteuerBGAAktiv;
        /// <summary>
        /// Umsatzsteuersatz für Betriebe Gewerblicher Art (BGA). Dieser wird anstelle des normalen Umsatzsteuersatz bei der Abgabe an SAP verwendet.
        /// Wird UmsatzsteuerBGAAktiv auf 'ja' gestellt, so wird für 19% BGA 16,78% (Schlüssel 15) verwendet und für 16% BGA 13,84% (Schlüssel 13) verwendet.
        /// </summary>
        [ml_Description(5516, "Umsatzsteuersatz für Betriebe Gewerblicher Art (BGA). Dieser wird anstelle des normalen Umsatzsteuersatz bei der Abgabe an SAP verwendet.Wird UmsatzsteuerBGAAktiv auf 'ja' gestellt, so wird für 19% BGA 16,78% (Schlüssel 15) verwendet und für 16% BGA 13,84% (Schlüssel 13) verwendet.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool UmsatzsteuerBGAAktiv
        {
            get
            {
                return this.umsatzsteuerBGAAktiv;
            }
            set
            {
                this.umsatzsteuerBGAAktiv = value;
            }
        }

        private bool keineUstBuchen;
        /// <summary>
        /// deaktiviert die Übergabe der Umsatzsteuer an SAP. Wenn dieser Schalter aktiv ist, wird nur der Rechnungsendbetrag ohne Steuerschlüssel übergeben.
        /// Es wird dann nur eine Buchung je Rechnung erzeugt.
        /// </summary>
        [ml_Description(5563, "deaktiviert die Übergabe der Umsatzsteuer an SAP. Wenn dieser Schalter aktiv ist, wird nur der Rechnungsendbetrag ohne Steuerschlüssel übergeben. Es wird dann nur eine Buchung je Rechnung erzeugt.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool KeineUstBuchen
        {
            get
            {
                return keineUstBuchen;
            }
            set
            {
                this.keineUstBuchen = value;
                // Turning off VAT also resets the account name output to aus, so set
                // KeineUstBuchen before KontonamenAusgeben when both are assigned.
                if (value == true)
                {
                    kontonamenAusgeben = KontonamenAusgabe.aus;
                }
            }
        }

        private bool ustFreiCode001;
        /// <summary>
        /// stellt ein, dass bei ust-freien Buchungen der Code 001 statt 000 an SAP übergeben wird
        /// </summary>
        [ml_Description(5564, "stellt ein, dass bei ust-freien Buchungen der Code 001 statt 000 an SAP übergeben wird")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool UstFreiCode001
        {
            get
            {
                return ustFreiCode001;
            }
            set
            {
                this.ustFreiCode001 = value;
            }
        }

        /// <summary>
        /// A write-only switch: true stores a single space, which has Length 1, so the "%Rechnung
        /// $r" default is skipped. false has no effect.
        /// </summary>
        [Browsable(false)]
        public bool KeineForderungsbezeichnung
        {
            set
            {
                if (value)
                    forderungsbezeichnung = " ";
            }
        }

        private string forderungsbezeichnung = string.Empty;
        /// <summary>
        /// Formatstring für das Feld Forderungsbezeichnung der BUA 500.
        /// Hier können Variablen eingetragen werden; z.B. $r = Rechnungsnummer, $a = Auftrag
        /// </summary>
        [ml_Description(5565, "Formatstring für das Feld Forderungsbezeichnung der BUA 500. Hier können Variablen eingetragen werden; z.B. $r = Rechnungsnummer, $a = Auftrag")]
        public string Forderungsbezeichnung
        {
            get
            {
                // Empty falls back to "%Rechnung $r"; only the single space from
                // KeineForderungsbezeichnung keeps the text blank.
                if (forderungsbezeichnung.Length <= 0)
                {
                    return "%Rechnung $r";
                }
                return this.forderungsbezeichnung;
            }
            set
            {
                this.forderungsbezeichnung = value;
            }
        }

        private string segmenttext = string.Empty;
        /// <summary>
        /// Formatstring für das Feld Segmenttext der BUA 500.
        /// Hier können Variablen eingetragen werden; z.B. $r = Rechnungsnummer, $a = Auftrag
        /// </summary>
        [ml_Description(5566, "Formatstring für das Feld Segmenttext der BUA 500. Hier können Variablen eingetragen werden; z.B. $r = Rechnungsnummer, $a = Auftrag")]
        public string Segmenttext
        {
            get
            {
                return this.segmenttext;
            }
            set
            {
                this.segmenttext = value;
            }
        }

        private string _FinanzpositionIntern = string.Empty;
        /// <summary>
        /// Finanzposition und SAP-Auftrag für die Verbuchung interner Rechnungen in der Form vvvvvvv/aaaaaaa (BUA750, Felder VREST und AUFNR_EIN).
        /// Wenn diese Einstellung leer ist, dann werden die Werte genommen, die in der Auftragsart angegeben sind.
        /// </summary>
        [ml_Description(5567, "Finanzposition und SAP-Auftrag für die Verbuchung interner Rechnungen in der Form vvvvvvv/aaaaaaa (BUA750, Felder VREST und AUFNR_EIN). Wenn diese Einstellung leer ist, dann werden die Werte genommen, die in der Auftragsart angegeben sind.")]
        public string FinanzpositionIntern
        {
            get
            {
                return _FinanzpositionIntern;
            }
            set
            {
                _FinanzpositionIntern = value;
            }
        }

        private bool fristAusgeben = true;
        /// <summary>
        /// stellt ein, ob die Rechnungsfrist an SAP weitergegeben werden soll oder nicht
        /// </summary>
        [ml_DisplayName(5568, "Frist ausgeben")]
        [DefaultValue(true)]
        [ml_Description(5569, "stellt ein, ob die Rechnungsfrist an SAP weitergegeben werden soll oder nicht")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool FristAusgeben
        {
            get
            {
                return fristAusgeben;
            }
            set
            {
                fristAusgeben = value;
            }
        }

        /// <summary>
        /// A write-only bool switch that maps true to als_Kostenstelle and false to aus.
        /// </summary>
        [Browsable(false)]
        public bool KostenstelleAusgeben
        {
            set
            {
                this.kontonamenAusgeben = (value ? KontonamenAusgabe.als_Kostenstelle : KontonamenAusgabe.aus);
            }
        }

        private KontonamenAusgabe kontonamenAusgeben;
        /// <summary>
        /// stellt ein, ob der Name des Sachkontos an SAP weitergegeben wird
        /// </summary>
        [DefaultValue(KontonamenAusgabe.aus)]
        [ml_DisplayName(5523, "Kontonamen ausgeben")]
        [ml_Description(5524, "stellt ein, ob der Name des Sachkontos an SAP weitergegeben wird")]
        public KontonamenAusgabe KontonamenAusgeben
        {
            get
            {
                return this.kontonamenAusgeben;
            }
            set
            {
                this.kontonamenAusgeben = value;
            }
        }

        private VVREFAusgabe vvrefAusgeben;
        /// <summary>
        /// A write-only bool switch: true maps to immer, false to erste_Zeile; it never produces
        /// nein, the declared default.
        /// </summary>
        public bool VvrefImmerAusgeben
        {
            set
            {
                this.vvrefAusgeben = (value ? VVREFAusgabe.immer : VVREFAusgabe.erste_Zeile);
            }
        }
        [DefaultValue(VVREFAusgabe.nein)]
        [ml_Description(5570, "stellt ein, wie das Feld VVREF in der BUA500 befüllt wird")]
        public VVREFAusgabe VvrefAusgeben
        {
            get
            {
                return this.vvrefAusgeben;
            }
            set
            {
                this.vvrefAusgeben = value;
            }
        }

        private bool verrechnung;
        /// <summary>
        /// stellt ein, dass in BUA 750 in den Feldern Zahlweg und Buchungsschlüssel 'Verrechnung' anstelle 'Umbuchung' ausgegeben wird.
        /// </summary>
        [ml_DisplayName(5571, "Verrechnung statt Umbuchung")]
        [DefaultValue(false)]
        [ml_Description(5572, "stellt ein, dass in BUA 750 in den Feldern Zahlweg und Buchungsschlüssel 'Verrechnung' anstelle 'Umbuchung' ausgegeben wird.")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool Verrechnung
        {
            get { return verrechnung; }
            set { verrechnung = value; }
        }

        private bool disableBUA750;
        /// <summary>
        /// deaktiviert die Ausgabe interner Rechnungen als BUA750. Diese werden dann einfach ignoriert.
        /// </summary>
        [ml_DisplayName(5573, "BUA750 unterdrücken")]
        [DefaultValue(false)]
        [ml_Description(5574, "deaktiviert die Ausgabe interner Rechnungen als BUA750. Diese werden dann einfach ignoriert.")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool DisableBUA750
        {
            get { return disableBUA750; }
            set { disableBUA750 = value; }
        }

        /// <summary>
        /// stellt ein, ob die Anrede im Feld F01A_ANRED ausgegeben wird.
        /// </summary>
        [ml_DisplayName(5541, "Anrede ausgeben")]
        [DefaultValue(false)]
        [ml_Description(5575, "BUA002: stellt ein, ob die Anrede im Feld F01A_ANRED ausgegeben wird.")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool Anrede { get; set; }

        private bool stornoUnterdrücken;
        /// <summary>
        /// stellt ein, dass das Minus-Zeichen der Rechnungsnummer bei einer Storno-Rechnung unterdrückt wird
        /// </summary>
        [ml_DisplayName(5576, "Storno-Kennung unterdrücken")]
        [ml_Description(5577, "stellt ein, dass das Minus-Zeichen der Rechnungsnummer bei einer Storno-Rechnung unterdrückt wird")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool StornoUnterdrücken
        {
            get { return stornoUnterdrücken; }
            set { stornoUnterdrücken = value; }
        }

        private DateTime? beginnHaushaltsjahr;
        /// <summary>
        /// optional: Rechnungen, die nach diesem Datum liegen, werden dem nächsten Haushaltsjahr zugewiesen
        /// </summary>
        [ml_DisplayName(5555, "Beginn des nächsten Haushaltsjahres")]
        [ml_Description(5556, "optional: Rechnungen, die nach diesem Datum liegen, werden dem nächsten Haushaltsjahr zugewiesen")]
        [TypeConverter(typeof(System.ComponentModel.DateTimeConverter))]
        public DateTime? Beginn_Haushaltsjahr
        {
            get
            {
                if (this.beginnHaushaltsjahr.HasValue)
                {
                    // A start date from a year before the current year is cleared when read, so a
                    // stale year's boundary stops applying; for example, a 2023 date read during
                    // 2024 becomes null.
                    if (this.beginnHaushaltsjahr.Value.Year < DateTime.Today.Year)
                        this.beginnHaushaltsjahr = null;
                }
                return this.beginnHaushaltsjahr;
            }
            set
            {
                this.beginnHaushaltsjahr = value;
            }
        }

        private bool kontrolllisteCsvErzeugen;
        [ml_DisplayName(5547, "Kontrollliste zusätzlich als csv erzeugen")]
        [ml_Description(5548, "Beim Auswerten wird eine Kontrollliste im csv-Format im Fibu-Verzeichnis erzeugt.")]
        [TypeConverter(typeof(VELVORA.Core.ComponentModel.JaNeinConverter))]
        [DefaultValue(false)]
        public bool KontrolllisteCsvErzeugen
        {
            get { return kontrolllisteCsvErzeugen; }
            set { kontrolllisteCsvErzeugen = value; }
        }

        private bool eheleuteAnzeigen = true;
        [ml_DisplayName(5578, "Eheleute-Automatik")]
        [ml_Description(5579, "Deaktiviert: Die Namen der Eheleute werden nacheinander in einem 30-Zeichen-Rahmen ausgeschrieben.")]
        [TypeConverter(typeof(VELVORA.Core.ComponentModel.JaNeinConverter))]
        [DefaultValue(true)]
        public bool EheleuteAnzeigen
        {
            get { return eheleuteAnzeigen; }
            set { eheleuteAnzeigen = value; }
        }
    }
}
