/*
 * Holds the settings for an SAP export that writes IDAT, MDAT, KOAS and SABU files, in a form a
 * property-grid editor can display and XML serialization can persist. Most members are plain
 * get/set pairs carrying display, description, default-value and Ja/Nein converter attributes.
 * Some getters supply a built-in value when the stored one is empty. Two helper methods turn
 * comma-separated text into trimmed lists. The tax-key table fills itself with defaults on first
 * read through its view property, and the start of the next budget year clears itself once its
 * year has passed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    public class SAP_MDAT_IDATEinstellungen : BaseEinstellungen, ISAP_MDAT_IDATEinstellungen
    {
		/// <summary>
		/// Shared by the Sabu_Sachkonto initializer and its DefaultValue attribute, so the starting
		/// value and the declared default cannot drift apart.
		/// </summary>
		const string sabuSachkontoStandardwert = "48110620";

    
        #region Felddeklaration
        /// <summary>
        /// These four file-name fields hold only what the user entered. An empty string is the
        /// sentinel that makes the matching getter return its built-in pattern instead.
        /// </summary>
        private string dateiname_IDAT = string.Empty;
        private string dateiname_MDAT = string.Empty;
        private string dateiname_KOAS = string.Empty;
        private string dateiname_SABU = string.Empty;
        /// <summary>
        /// Starting value of ErsteDatenAbgabe. The property has no DefaultValue attribute, so the
        /// XML serializer writes it every time rather than omitting it when unchanged.
        /// </summary>
        private DateTime ersteDatenAbgabe = new DateTime(2006, 3, 1);
        private string systembezeichnung = string.Empty;
        private string positionstext = string.Empty;
        private string ortskennziffer = string.Empty;
        private string buchungskreis = string.Empty;
        private string adressNummernBasis = string.Empty;
        private string rechnumvorsatz = string.Empty;
        private bool umsatzsteuerBGAAktiv = false;
        private string auftragsnr = string.Empty;
        private string finanzpositionUstfrei = string.Empty;
        private bool disableKVREF = false;
        /// <summary>
        /// Initializers here mirror the DefaultValue attributes on their properties. A property
        /// grid shows a value as non-default, and XmlSerializer writes it, only when it differs
        /// from the attribute, so both sides must change together.
        /// </summary>
        private string datenherkunft = "DSDE";
        private string berechtigungsgruppe = "";
        private bool hostVerarbeitungAusgeben = true;
        private bool veranlagungsjahrAusgeben = true;
        private bool kameraleFinanzpositionAusgeben = true;
        private string merkmalEA = "";
        private string belegartStorno = "YG";
        private string belegartRechnung = "YR";
        /// <summary>
        /// No initializer, so this starts at the enum's zero value, whatever member that is.
        /// </summary>
        private KontonamenAusgabe1 kontonamenAusgeben;
        private bool kostenstelle_statt_Auftrag;
        private RangeFormat auftragKostenstelleAusgabe;
        private string kontoHoheitlicherBereich = "";
        private bool prüfeHoheitlichenKontenbereich;
        private bool ustUndUstSchluesselAnzeigen = true;
		private bool kontrolllisteCsvErzeugen;
        private bool anrede = true;
        private bool titel = true;
        /// <summary>
        /// Nullable so "no budget-year start set" can be stored. The getter can reset this field to
        /// null on read.
        /// </summary>
        private DateTime? beginnHaushaltsjahr;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Auto-property without an initializer, so it starts at the enum's zero value. The
        /// DefaultValue attribute only controls how editors and the serializer treat the value; it
        /// does not assign it.
        /// </summary>
        [DisplayName("Datei Kodierung")]
        [DefaultValue(FileEncoding.Standard)]
        [Description("Hier kann die Kodierung der zu exportierenden Datei eingestellt werden.")]
        public FileEncoding FileEncoding { get; set; }


        [ml_DisplayName(5499, "Fortlaufendes Buchungszeichen")]
        [ml_Description(5500, "bewirkt, dass für jede Rechnung ein neues Buchungszeichen vergeben wird. Normalerweise erhält jeder Kostenträger ein festes Buchungszeichen, das bei Folgerechnungen immer wieder verwendet wird.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool FortlaufendesBuchungszeichen { get; set; }

        /// <summary>
        /// Independent flag stored as given. Nothing in this class ties it to
        /// FortlaufendesBuchungszeichen.
        /// </summary>
        [ml_DisplayName(4447, "Abgabeart wählen")]
        [TypeConverter(typeof(JaNeinConverter))]
        [ml_Description(5501, "ermöglicht die manuelle Auswahl der Abgabeart, wenn auch die Einstellung 'fortlaufendes Buchungszeichen' aktiv ist")]
        [DefaultValue(false)]
        public bool AbgabeartWählen { get; set; }

        [ml_Description(5502, "Angabe des Formats für den SAP IDAT-Dateinamen für die BUA 500 (Buchungen). Bei einem leeren Format wird der Standard-Wert eingestellt.")]
        public string Dateiname_IDAT
        {
            get
            {
                // Only an exact empty string selects the built-in pattern. Whitespace or any other
                // text is returned unchanged, so a user-entered blank is not treated as empty.
                if (dateiname_IDAT == string.Empty)
                    return @"IDATyyyynnnHHmm.\tx\t";
                else
                    return dateiname_IDAT;
            }
            set
            {
                dateiname_IDAT = value;
            }
        }

        [ml_Description(5503, "Angabe des Formats für den SAP MDAT-Dateinamen für die BUA 200 (Adressen). Bei einem leeren Format wird der Standard-Wert eingestellt.")]
        public string Dateiname_MDAT
        {
            get
            {
                // Same empty-string rule as Dateiname_IDAT. This default pattern starts with a
                // backslash, as do the KOAS and SABU defaults.
                if (dateiname_MDAT == string.Empty)
                    return @"\MDATyyyynnnHHmm.\tx\t";
                else
                    return dateiname_MDAT;
            }
            set
            {
                dateiname_MDAT = value;
            }
        }

        [ml_Description(5504, "Angabe des Formats für den SAP KOAS-Dateinamen für die BUA 750 (Umbuchungen). Bei einem leeren Format wird der Standard-Wert eingestellt.")]
        public string Dateiname_KOAS
        {
            get
            {
                if (dateiname_KOAS == string.Empty)
                    return @"\KOASyyyynnnHHmm.\tx\t";
                else
                    return dateiname_KOAS;
            }
            set
            {
                dateiname_KOAS = value;
            }
        }

        [Description("Angabe des Formats für den SAP SABU-Dateinamen. Bei einem leeren Format wird der Standard-Wert eingestellt.")]
        public string Dateiname_SABU
        {
            get
            {
                // Same empty-string fallback. The stored field stays empty, so a later change to
                // the built-in pattern also reaches settings saved with an empty value.
                if (dateiname_SABU == string.Empty)
                    return @"\SABUyyyynnnGEON.\tx\t";
                else
                    return dateiname_SABU;
            }
            set
            {
                dateiname_SABU = value;
            }
        }


		/// <summary>
		/// With the default false, only bookings without a Buchzeichen go to the SABU file, per the
		/// description; true includes all of them.
		/// </summary>
		[DisplayName("SABU Ausgabe - Immer alle Buchungen ausgeben")]
		[DefaultValue(false)]
		[Description("Wenn 'Nein', dann werden nur Buchungen ohne Buchzeichen in die SABU-Datei ausgegeben (interne Buchungen).")]
		[TypeConverter(typeof(JaNeinConverter))]
		public bool Sabu_inklusive_Buchzeichen { get; set; }

		[DisplayName("SABU Merkmal SI")]
		[DefaultValue(SABUMerkmalSI.SARechnung)]
		[Description("Definiert die Ausgabe der Lfd. Nr 5 (Zeichen 22-23)")]
		[TypeConverter(typeof(GenericEnumConverter))]
		public SABUMerkmalSI Sabu_Merkmal_SI { get; set; }


		/// <summary>
		/// Initialized from the shared constant so a fresh instance already equals its declared
		/// default and is not written out by the serializer until changed.
		/// </summary>
		[DisplayName("SABU Sachkonto")]
		[DefaultValue(sabuSachkontoStandardwert)]
		[Description("Definiert die Ausgabe der Lfd. Nr. 15 (Zeichen 145-154)")]
		public string Sabu_Sachkonto { get; set; } = sabuSachkontoStandardwert;


		/// <summary>
		/// Null by default, and stored as given. The description makes exporting depend on
		/// SachkontoAusZusAuftragsdaten being true, but no check between the two happens in this
		/// class.
		/// </summary>
		[DisplayName("SABU Auftrags-Sachkonto")]
		[DefaultValue(null)]
		[Description("Buchungen werden in die SABU-Datei exportiert, wenn das Auftrags-Sachkonto (zus. Auftragsdaten) den hier angegebenen Wert hat.\r\nWichtig: 'Sachkonto aus zusätzlichen Auftragsdaten' muss aktiv sein sonst werden keine Buchungen exportiert.")]
		public string Sabu_AuftragsSachkontoForWriting { get; set; }

		[DisplayName("SABU Auftragsnummer ausgeben")]
		[DefaultValue(false)]
		[Description("Bei Ja wird die Auftragsnummer in Lfd. Nr. 19 (Zeichen 205-216) ausgegeben")]
		[TypeConverter(typeof(JaNeinConverter))]
		public bool Sabu_Auftragsnummer_ausgeben { get; set; }


		/// <summary>
		/// Initialized to empty rather than null, so callers reading it get a string they can
		/// measure without a null check.
		/// </summary>
		[ml_Description(5508, "SAP-Mandant (max. 3 Stellen)")]
        [ml_DisplayName(4938, "Mandant")]
        public string Mandant { get; set; } = string.Empty;

		/// <summary>
		/// Stored as given and empty by default. The fallback to Mandant named in the description
		/// is not performed by this property.
		/// </summary>
		[DisplayName("Mandant IDAT")]
		[Description("SAP-Mandant (max. 3 Stellen) für IDAT. Wenn hier keine definiert ist, wird die Eingabe aus 'Mandant' verwendet.")]
        public string MandantIDAT { get; set; } = string.Empty;


        [ml_DisplayName(5002, "erste Datenabgabe")]
        [ml_Description(5505, "wenn Adressen mit einem Änderungsdatum exportiert werden, das vor diesem Datum liegt, werden sie auf jeden Fall als neue Adresse an SAP übergeben; auch wenn es schon Rechnungen mit Buchungszeichen vor diesem Datum gibt.")]
        public DateTime ErsteDatenAbgabe
        {
            get
            {
                return ersteDatenAbgabe;
            }
            set
            {
                ersteDatenAbgabe = value;
            }
        }

        [ml_DisplayName(5506, "Systembezeichnung")]
        [ml_Description(5507, "Bezeichnung des SAP-Systems (max. 8 Stellen)")]
        public string Systembezeichnung
        {
            get
            {
                return systembezeichnung;
            }
            set
            {
                systembezeichnung = value;
            }
        }

        [ml_DisplayName(5509, "Positionstext")]
        [ml_Description(5510, "Positionstext, Benutzung von Platzhaltern (Variablenersetzung) möglich, z.B. $a=Auftragsnummer. Siehe Online-Hilfe: Technische Daten, Platzhalter")]
        public string Positionstext
        {
            get
            {
                // Any non-empty stored text wins. For an empty one the built-in template with
                // placeholders is returned, and the field itself stays empty.
                if (positionstext.Length > 0)
                    return positionstext;
                else
                    return "%Rechnung $r";
            }
            set
            {
                positionstext = value;
            }
        }

        [ml_DisplayName(4544, "Ortskennziffer")]
        [ml_Description(5511, "Angabe der 4-stelligen Ortskennziffer")]
        public string Ortskennziffer
        {
            get
            {
                return ortskennziffer;
            }
            set
            {
                ortskennziffer = value;
            }
        }

        [ml_Description(5512, "4-stellige Angabe des Buchungskreises; standard: leer")]
        public string Buchungskreis
        {
            get
            {
                return buchungskreis;
            }
            set
            {
                buchungskreis = value;
            }
        }

        /// <summary>
        /// Kept as text. The addition to the address ID that the description mentions happens
        /// outside this class, so no numeric check is made here.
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
                adressNummernBasis = value;
            }
        }

        /// <summary>
        /// Plain text with no length or format check; how it overlays invoice numbers is not
        /// decided here.
        /// </summary>
        [ml_DisplayName(5514, "Rechnungsnummernvorsatz")]
        [ml_Description(5515, "hier können Sie einen konstanten Wert einstellen, der als Maske jeder Rechnungsnummer überlagert wird")]
        public string Rechnumvorsatz
        {
            get
            {
                return rechnumvorsatz;
            }
            set
            {
                rechnumvorsatz = value;
            }
        }



        /// <summary>
        /// Only a switch. The rates and keys named in the description are not held in this class.
        /// </summary>
        [ml_Description(5516, "Umsatzsteuersatz für Betriebe Gewerblicher Art (BGA). Dieser wird anstelle des normalen Umsatzsteuersatz bei der Abgabe an SAP verwendet.Wird UmsatzsteuerBGAAktiv auf 'ja' gestellt, so wird für 19% BGA 16,78% (Schlüssel 15) verwendet und für 16% BGA 13,84% (Schlüssel 13) verwendet.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool UmsatzsteuerBGAAktiv
        {
            get { return umsatzsteuerBGAAktiv; }
            set { umsatzsteuerBGAAktiv = value; }
        }

        [ml_DisplayName(5517, "Auftragsnummer")]
        [ml_Description(5518, "Feld AUFNR für die KOAS/SABU Datei.")]
        public string Auftragsnr
        {
            get { return auftragsnr; }
            set { auftragsnr = value; }
        }

        [ml_DisplayName(5519, "Finanzposition Ust-frei")]
        [ml_Description(5520, "optionale abweichende Finanzposition für umsatzsteuerfreie Rechnungen")]
        public string FinanzpositionUstfrei
        {
            get { return finanzpositionUstfrei; }
            set { finanzpositionUstfrei = value; }
        }

        [ml_DisplayName(5521, "KVREF unterdrücken")]
        [ml_Description(5522, "deaktiviert die Ausgabe des Feldes KVREF")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool DisableKVREF
        {
            get { return disableKVREF; }
            set { disableKVREF = value; }
        }



		/// <summary>
		/// Default false. Per the Sabu_AuftragsSachkontoForWriting description, SABU export by
		/// order account depends on this being true.
		/// </summary>
		[DisplayName("Sachkonto aus zusätzlichen Auftragsdaten")]
		[Description("Wenn JA wird das Sachkonto aus dem Feld 'Sachkonto' der zus. Auftragsdaten ermittelt.")]
		[TypeConverter(typeof(JaNeinConverter))]
		[DefaultValue(false)]
		public bool SachkontoAusZusAuftragsdaten { get; set; }
		
        [ml_DisplayName(5523, "Kontonamen ausgeben")]
        [DefaultValue(KontonamenAusgabe1.aus)]
        [ml_Description(5524, "stellt ein, ob der Name des Sachkontos an SAP weitergegeben wird")]
        public KontonamenAusgabe1 KontonamenAusgeben
        {
            get { return kontonamenAusgeben; }
            set { kontonamenAusgeben = value; }
        }

        /// <summary>
        /// Chooses between the cost-centre and order-number fields of BUA 500 per the description.
        /// The value is stored only, and AuftragKostenstelleAusgabe then sets the prefix/suffix
        /// format for whichever is written.
        /// </summary>
        [ml_DisplayName(5525, "Kostenstelle statt Auftrag")]
        [ml_Description(5526, "BUA 500: befüllt das Feld Kostenstelle (0265 – 0274) statt Auftragsnummer (0275 – 0286)")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool Kostenstelle_statt_Auftrag
        {
            get { return kostenstelle_statt_Auftrag; }
            set { kostenstelle_statt_Auftrag = value; }
        }

        [ml_DisplayName(5527, "Auftrag/Kostenstelle ausgeben")]
        [DefaultValue(RangeFormat.MitFührendenNullen)]
        [ml_Description(5528, "stellt ein, mit welchem Prefix/Suffix der Auftrag bzw. die Kostenstelle ausgegeben wird")]
        [TypeConverter(typeof(GenericEnumConverter))]
        public RangeFormat AuftragKostenstelleAusgabe
        {
            get { return auftragKostenstelleAusgabe; }
            set { auftragKostenstelleAusgabe = value; }
        }

        /// <summary>
        /// Two-character codes per the descriptions, with defaults matching their field
        /// initializers. Length is not checked on set.
        /// </summary>
        [ml_DisplayName(5529, "Belegart Storno")]
        [ml_Description(5530, "zweistelliger Wert für die Belegart im Fall einer Gutschrift")]
        public string BelegartStorno
        {
            get { return belegartStorno; }
            set { belegartStorno = value; }
        }

        [ml_DisplayName(5531, "Belegart Rechnung")]
        [ml_Description(5532, "zweistelliger Wert für die Belegart im Fall einer Rechnung")]
        public string BelegartRechnung
        {
            get { return belegartRechnung; }
            set { belegartRechnung = value; }
        }

        /// <summary>
        /// Raw comma-separated text, null by default. Read it through
        /// GetAbgabeartenHoheitlicherBereich to get cleaned entries.
        /// </summary>
        [ml_DisplayName(5533, "Abgabearten hoheitlicher Bereich")]
        [ml_Description(5534, "Definiert die Nummern der Abgabearten, die dem hoheitlichen Geschäftsbereich (1000) zugeordnet werden (Komma-separiert). Ust.-freie Rechnungen werden dann ohne den Umsatzsteuerschlüssel A0 übergeben.")]
        [DefaultValue(null)]
        public string AbgabeartHoheitlicherBereich { get; set; }

        /// <summary>
        /// Returns entries from the comma-separated AbgabeartHoheitlicherBereich, trimmed and with
        /// blanks dropped. Null yields an empty sequence; duplicates are kept.
        /// </summary>
        public IEnumerable<string> GetAbgabeartenHoheitlicherBereich()
        {
            if (AbgabeartHoheitlicherBereich == null)
                return Enumerable.Empty<string>();

            // Split runs when the method is called, while Where/Select run on each enumeration.
            // Example: " 12, ,34," gives "12" and "34"; the empty pieces after the blank and after
            // the trailing comma are filtered out.
            return from string abgabeart in AbgabeartHoheitlicherBereich.Split(',')
                   where abgabeart.Trim().Length > 0
                   select abgabeart.Trim();
        }

        [ml_DisplayName(12308, "Prüfe Konto hoheitlicher Bereich")]
        [ml_Description(12309, "Legt fest, ob umsatzsteuerfreie Leistungen nach hoheitlichen Konten ermittelt werden")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool PrüfeHoheitlichenKontenbereich
        {
            get { return prüfeHoheitlichenKontenbereich; }
            set { prüfeHoheitlichenKontenbereich = value; }
        }

        /// <summary>
        /// Empty string by default, unlike AbgabeartHoheitlicherBereich, which defaults to null.
        /// GetKontenHoheitlicherBereich splits it without a null check.
        /// </summary>
        [ml_DisplayName(12282, "Konto hoheitlicher Bereich")]
        [ml_Description(12283, "Konten für umsatzsteuerfreie Leistungen im hoheitlichen Bereich (Komma-separiert)")]
        [DefaultValue("")]
        public string KontoHoheitlicherBereich
        {
            get { return kontoHoheitlicherBereich; }
            set { kontoHoheitlicherBereich = value; }
        }

        /// <summary>
        /// Same parsing as GetAbgabeartenHoheitlicherBereich: split on commas, trim, drop empty
        /// entries, keep order and duplicates. Example: "4711,4712 " yields "4711" and "4712".
        /// </summary>
        public IEnumerable<string> GetKontenHoheitlicherBereich()
        {
            return from string konto in KontoHoheitlicherBereich.Split(',')
                   where konto.Trim().Length > 0
                   select konto.Trim();
        }

        [ml_DisplayName(5535, "Ansprechpartner übergeben")]
        [ml_Description(5536, "Definiert, ob bei der Übergabe einer juristischen Person der Ansprechpartner der Firmenadresse übergeben werden soll.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool AnsprechpartnerÜbergeben
        {
            get;
            set;
        }

        [ml_DisplayName(5537, "Umsatzsteuer und Umsatzsteuerschlüssel ausgeben")]
        [ml_Description(5538, "Definiert, ob der Umsatzsteuerbetrag/Umsatzsteuerschlüssel mit ausgegeben wird.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(true)]
        public bool UstUndUstSchluesselAnzeigen
        {
            get { return ustUndUstSchluesselAnzeigen; }
            set { ustUndUstSchluesselAnzeigen = value; }
        }

        /// <summary>
        /// Auto-property without an initializer, so it starts at the enum's zero value regardless
        /// of the declared default.
        /// </summary>
        [DisplayName("Ausgabeformat für interne Rechnungen")]
        [DefaultValue(AusgabeFormatInterneRechnungen.nicht_ausgeben)]
        public AusgabeFormatInterneRechnungen AusgabeformatFürInterneRechnungen { get; set; }

        [ml_DisplayName(5541, "Anrede ausgeben")]
        [DefaultValue(true)]
        [ml_Description(5542, "BUA002: stellt ein, ob die Anrede ausgegeben wird.")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool Anrede
        {
            get { return anrede; }
            set { anrede = value; }
        }

        [ml_DisplayName(5543, "Titel ausgeben")]
        [DefaultValue(true)]
        [ml_Description(5544, "BUA 200: stellt ein, ob der Titel ausgegeben wird.")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool Titel
        {
            get { return titel; }
            set { titel = value; }
        }

        [ml_DisplayName(5545, "Erweiterungsausgabe Namenzeile 3/4")]
        [DefaultValue(false)]
        [ml_Description(5546, "BUA 200: stellt ein, ob die Zeilen 3 und 4 des Feldes Firma bzw. Vorname und Nachname der Person2 aus dem Adressendialog ausgegeben werden.")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool Namenzeile34 { get; set; }

        [ml_DisplayName(5547, "Kontrollliste zusätzlich als csv erzeugen")]
        [ml_Description(5548, "Beim Auswerten wird eine Kontrollliste im csv-Format im Fibu-Verzeichnis erzeugt.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool KontrolllisteCsvErzeugen
        {
            get { return kontrolllisteCsvErzeugen; }
            set { kontrolllisteCsvErzeugen = value; }
        }

		[DisplayName("Kontrollliste zusätzlich als html erzeugen")]
		[Description("Beim Auswerten wird eine Kontrollliste im html-Format im Fibu-Verzeichnis erzeugt.")]
		[TypeConverter(typeof(JaNeinConverter))]
		[DefaultValue(false)]
		public bool KontrolllisteHtmlErzeugen { get; set; }

		[ml_DisplayName(5549, "Eheleuteautomatik")]
        [DefaultValue(false)]
        [ml_Description(5550, "BUA 200: stellt ein, dass die Felder „Person“ und „Person2“ aus dem GEObüro-Adressdialog, wenn beide gefüllt, als lfd.Nr. 11 und 12 ausgegeben werden.")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool Eheleuteautomatik { get; set; }

        /// <summary>
        /// Editor-facing wrapper around UstSatzTabelle. It is XmlIgnore, so only UstSatzTabelle is
        /// persisted while the grid shows this view.
        /// </summary>
        [DisplayName("Steuerkennzeichen-Zuordnung")]
        [Description("Ausgabe des Steuerkennzeichens definieren")]
        [DefaultValue(null)]
        [System.Xml.Serialization.XmlIgnore]
        public UstSatzSteuerkennzeichenCollection UstSatzTabelleView
        {
            get
            {
                // A null or empty table is replaced on read by five default entries. Rates 0, 7
                // and 19 get A0, A2 and A4, and 7 and 19 appear once with each flag value. Because
                // the assignment goes to UstSatzTabelle, the defaults are stored and will be
                // serialized from then on.
                if (UstSatzTabelle == null || UstSatzTabelle.Count == 0)
                {
                    UstSatzTabelle = new UstSatzSteuerkennzeichenCollection()
                    {
                        new UstSatzSteuerkennzeichen(0, false, "A0"),
                        new UstSatzSteuerkennzeichen(7, false, "A2"),
                        new UstSatzSteuerkennzeichen(7, true, "A2"),
                        new UstSatzSteuerkennzeichen(19, false, "A4"),
                        new UstSatzSteuerkennzeichen(19, true, "A4")
                    };
                }

                return UstSatzTabelle;
            }
            set
            {
                UstSatzTabelle = value;
            }
        }

        /// <summary>
        /// Backing store for the tax-key table. It is hidden from the grid and may remain null
        /// until UstSatzTabelleView is read once.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        public UstSatzSteuerkennzeichenCollection UstSatzTabelle { get; set; }

        /// <summary>
        /// Read-only interface view of the raw table. It bypasses the default filling, so it
        /// returns null if the view has never been read and nothing was loaded.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<IUstSatzSteuerkennzeichen> UstSatzTabelleDef { get { return UstSatzTabelle; } }

        [ml_DisplayName(5553, "Ausgabe des Steuerzeichens")]
        [DefaultValue(false)]
        [ml_Description(5554, "Stellt ein, dass in der IDAT-Datei und in der MDAT-Datei am Satzende das Steuerzeichen „/“ ausgegeben wird.")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool SteuerzeichenAusgabe { get; set; }

        /// <summary>
        /// Nullable date. The getter discards values from past years, so only a start in the
        /// current or a later year survives.
        /// </summary>
        [ml_DisplayName(5555, "Beginn des nächsten Haushaltsjahres")]
        [ml_Description(5556, "optional: Rechnungen, die nach diesem Datum liegen, werden dem nächsten Haushaltsjahr zugewiesen")]
        [TypeConverter(typeof(DateTimeConverter))]
        public DateTime? Beginn_Haushaltsjahr
        {
            get
            {
                if (beginnHaushaltsjahr != null)
                {
                    // Compares calendar years only. A value whose year is one below today's is set
                    // to null on the first read and stays null even if the clock moves back. A
                    // value in the current year is kept whether its day has passed or not.
                    if (beginnHaushaltsjahr.Value.Year < DateTime.Today.Year)
                        beginnHaushaltsjahr = null;
                }

                return beginnHaushaltsjahr;
            }
            set { beginnHaushaltsjahr = value; }
        }

        [ml_DisplayName(5557, "Ust-freie Stornierungsbeträge mit Nullen füllen")]
        [DefaultValue(false)]
        [ml_Description(5558, "Bei der Stornierung einer Rechnung, bei der ein UST-freier Betrag (A0) übergeben wird (BUA500 Feld 18 TAX_CODE) wird bei Auswahl='Ja' in der BUA500 das Feld 17 (TAX_AMOUNT) mit Nullen aufgefüllt.")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool StornoUstFreiBetragMitNullenFüllen { get; set; }

        /// <summary>
        /// Only a flag. Grouping of the control list by VG type is carried out elsewhere.
        /// </summary>
        [DisplayName("Einzelfallliste ausgeben")]
        [DefaultValue(false)]
        [Description("Wenn ja erfolgt die Ausgabe der Kontrollliste gruppiert nach der VG-Art.")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool SplitKontrollListe { get; set; }

        [DisplayName("Buchungszeilennummer ausgeben")]
        [DefaultValue(false)]
        [Description("MDAT Feld 6 / IDAT Feld 7: Ausgabe der Buchungszeilennummer.")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool LfdNummerAusgeben { get; set; }

        [DisplayName("Kontenfindungsmerkmal von Adresse")]
        [DefaultValue(false)]
        [Description("Wenn ja muss in den zus. Adressdaten ein 2 Zeichenfeld angelegt mit dem Namen 'Kontenfindungsmerkmal' werden. In diesem muss dann zu jeder Adresse das Kontenfindungsmerkmal angegeben werden.")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool AdressenKontenFindungsMerkmal { get; set; }

        [DisplayName("Herrn statt Herr ausgeben")]
        [DefaultValue(false)]
        [Description("Feld 15 MDAT: Wenn in der Anrede 'Herr' ausgegeben werden soll, wird stattdessen 'Herrn' ausgegeben.")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool AnredeHerrToHerrn { get; set; }

        [DisplayName("Stornierung in VVREF ausgeben")]
        [DefaultValue(false)]
        [Description("Wenn ja, dann werden Belegreferenzen (Stornierungen) nicht in Feld 27 (KVREF) eingetragen, sondern in Feld 26 (VVREF). Feld 27 bleibt leer.")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool StornierungInVvRefAusgeben { get; set; }

        [DisplayName("Rechnungsnummer der Stornierung in VVREF ausgeben")]
        [DefaultValue(false)]
        [Description("Wenn 'ja', wird bei Stornierungen die Rechnungnummer der Stornierung in Feld 26 (VVREF) ausgegeben. Wenn 'nein' bleibt das Feld leer.")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool StornierungsRechnungsnummerInVvRefAusgeben { get; set; }

        [DisplayName("Erweiterte Adressübertragung (Feld 16-18)")]
        [DefaultValue(false)]
        [Description("Feld 16: Akademischer Titel, Feld 17 Adelstitel, Feld 18 Namenspräfix")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool ErweiterteAdressübertagungFelder { get; set; }

        /// <summary>
        /// The description requires exactly four characters, padded by the user if needed. The
        /// setter stores the value as given without checking its length.
        /// </summary>
        [DefaultValue("DSDE")]
        [Description("Feld MDAT 40/IDAT 10:\r\n\r\nEs müssen 4 Zeichen eingegeben werden. \r\nBitte ergänzen Sie ggf. führende oder folgende Leerzeichen.")]
        public string Datenherkunft
        {
            get { return datenherkunft; }
            set { datenherkunft = value; }
        }

        /// <summary>
        /// Empty by default, matching its attribute.
        /// </summary>
        [DefaultValue("")]
        [Description("Feld MDAT 62")]
        public string Berechtigungsgruppe
        {
            get { return berechtigungsgruppe; }
            set { berechtigungsgruppe = value; }
        }

        /// <summary>
        /// These three IDAT switches default to true, both in their fields and in their
        /// DefaultValue attributes. Only a false value is written by the serializer.
        /// </summary>
        [DisplayName("Host-Verarbeitung ausgeben")]
        [DefaultValue(true)]
        [Description("Feld IDAT 9")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool HostVerarbeitungAusgeben
        {
            get { return hostVerarbeitungAusgeben; }
            set { hostVerarbeitungAusgeben = value; }
        }

        [DisplayName("Veranlagungsjahr ausgeben")]
        [DefaultValue(true)]
        [Description("Feld IDAT 13")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool VeranlagungsjahrAusgeben
        {
            get { return veranlagungsjahrAusgeben; }
            set { veranlagungsjahrAusgeben = value; }
        }

        [DisplayName("Kamerale Finanzposition ausgeben")]
        [DefaultValue(true)]
        [Description("Feld IDAT 35")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool KameraleFinanzpositionAusgeben
        {
            get { return kameraleFinanzpositionAusgeben; }
            set { kameraleFinanzpositionAusgeben = value; }
        }

        /// <summary>
        /// Empty by default. Per the description it is used for both MDAT and IDAT.
        /// </summary>
        [DisplayName("Merkmal E/A")]
        [DefaultValue("")]
        [Description("Feld 66 MDAT und Feld 58 IDAT")]
        public string MerkmalEA
        {
            get { return merkmalEA; }
            set { merkmalEA = value; }
        }

        /// <summary>
        /// The initializer sets true so the runtime starting value matches the declared default.
        /// </summary>
        [DisplayName("Buchungsschlüssel bei Kundennummer immer Neu")]
        [DefaultValue(true)]
        [Description("Wenn die Kundennummer bei der Adresse gesetzt ist ist der Buchungsschlüssel immer Neu.")]
        [TypeConverter(typeof(JaNeinConverter))]
        public bool BuchungsschlüsselNeuBeiKundenNr { get; set; } = true;

        /// <summary>
        /// Null means no fixed key is set, which per the description leads to automatic generation.
        /// Any integer is accepted; no range is enforced here.
        /// </summary>
        [DisplayName("Fester Buchungsschlüssel")]
        [DefaultValue(null)]
        [Description("Wenn kein fester Buchungschlüssel gesetzt ist, wird er automatisch generiert")]
        public int? FesterBuchungsSchlüssel { get; set; }

        #endregion




    }
}
