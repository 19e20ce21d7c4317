using System;
using System.Collections.Generic;
using System.ComponentModel;
using VELVORA.GEObüro.ML;
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.ComponentModel;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    /// <summary>
    /// Diese Klasse enthält die Parameter für das KIRP-Format.
    /// </summary>
    public class KIRPEinstellungen : BaseEinstellungen, IKIRPEinstellungen
    {
        private bool kameral;
        private USTSatzMappingCollection ustSatzTabelle;
        private GEObüroEinstellungen.Vorgangsart veränderungsnachweis;
        private bool erweiterteHaushaltsführung;
        KirpEinstellungStammdaten personenstammdaten;

        /// <summary>
        /// The constructor sets the BDUBET output to true so that a new object matches its
        /// DefaultValue(true) attribute; a plain bool would otherwise start as false.
        /// </summary>
        public KIRPEinstellungen()
        {
            this.BdubetAusgeben = true;
            this.MandantNummer = "600";
        }

        /// <summary>
        /// Wenn 'nein' ausgewählt wurde wird das Feld BDUBET nicht ausgegeben. Wenn 'Kameral abhängig', dann wird das Feld BDUBET nur ausgegeben, wenn Kameral auf 'nein' gestellt wurde.
        /// </summary>
        [TypeConverter(typeof(BdubetConverter))]
        [DefaultValue(true)]
        [ml_DisplayName(4997, "BDUBET ausgeben")]
        [ml_Description(4998, "Wenn 'nein' ausgewählt wurde wird das Feld BDUBET nicht ausgegeben. Wenn 'Kameral abhängig', dann wird das Feld BDUBET nur ausgegeben, wenn Kameral auf 'nein' gestellt wurde.")]
        public bool BdubetAusgeben { get; set; }

        private string dateiname = string.Empty;
        /// <summary>
        /// Angabe des Formats für den KIRP Dateinamen. Bei einem leeren Format wird der Standard-Wert eingestellt.
        /// </summary>
        [ml_Description(4999, "Angabe des Formats für den KIRP Dateinamen. Bei einem leeren Format wird der Standard-Wert eingestellt.")]
        public string Dateiname
        {
            get
            {
                // Only an exact empty string triggers the default pattern; null is returned as
                // null.
                if (dateiname == string.Empty)
                {
                    // The default file name pattern is returned on each read without being stored,
                    // so the field stays empty and the default is not saved back.
                    return @"\KIRPyyyynnnGEO$.\tx\t";
                }
                return dateiname;
            }
            set
            {
                this.dateiname = value;
            }
        }

        /// <summary>
        /// Stellt ein, ob die Haushaltführung kameral erfolgt
        /// </summary>
        [TypeConverter(typeof(VELVORA.Core.ComponentModel.JaNeinConverter))]
        [ml_Description(5000, "Stellt ein, ob die Haushaltführung kameral erfolgt")]
        [DefaultValue(false)]
        public bool Kameral
        {
            get
            {
                return this.kameral;
            }
            set
            {
                this.kameral = value;
            }
        }

        /// <summary>
        /// Mandantennummer, wird im Feld NDMAN übertragen
        /// </summary>
        [ml_Description(5001, "Mandantennummer, wird im Feld NDMAN übertragen")]
        [DefaultValue("600")]
        public string MandantNummer
        {
            get;
            set;
        }

        /// <summary>
        /// Addresses whose change date is before this value are always sent to KIRP as new
        /// addresses.
        /// </summary>
        private DateTime ersteDatenAbgabe = new DateTime(2010, 1, 1);
        /// <summary>
        /// Wenn Adressen mit einem Änderungsdatum exportiert werden, das vor diesem Datum liegt, werden sie auf jeden Fall als neue Adresse an KIRP übergeben
        /// </summary>
        [ml_DisplayName(5002, "erste Datenabgabe")]
        [ml_Description(5003, "Wenn Adressen mit einem Änderungsdatum exportiert werden, das vor diesem Datum liegt, werden sie auf jeden Fall als neue Adresse an KIRP übergeben")]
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

        private string belegkreis = string.Empty;
        /// <summary>
        /// 3-stellige Angabe des Belegkreises
        /// </summary>
        [ml_Description(5004, "3-stellige Angabe des Belegkreises")]
        public string Belegkreis
        {
            get
            {
                return this.belegkreis;
            }
            set
            {
                this.belegkreis = value;
            }
        }

        private string forderungsbezeichnung = string.Empty;
        /// <summary>
        /// Formatstring für das Feld 'BDBTXT' des Buchungssatzes.
        /// Hier können Variablen eingetragen werden; z.B. $r = Rechnungsnummer, $a = Auftrag, $b = Buchungszeichen
        /// </summary>
        [ml_Description(5005, "Formatstring für das Feld 'BDBTXT' des Buchungssatzes. Hier können Variablen eingetragen werden; z.B. $r = Rechnungsnummer, $a = Auftrag, $b = Buchungszeichen")]
        public string Forderungsbezeichnung
        {
            get
            {
                // An empty text falls back to the "%Rechnung $r" pattern, where $r stands for the
                // invoice number; a null set here would throw on Length.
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

        /// <summary>
        /// Tabelle, die Angibt welcher UstSatz mit welchem Code übertragen wird (optional)
        /// </summary>
        [ml_DisplayName(2145, "Umsatzsteuer-Codierung")]
        [ml_Description(5006, "Tabelle, die Angibt welcher UstSatz mit welchem Code übertragen wird (optional)")]
        public USTSatzMappingCollection UstSatzTabelle
        {
            get
            {
                // Created lazily, so callers such as ErsetzeInUstSatzTabelle always get a
                // collection, even after null has been assigned.
                if (this.ustSatzTabelle != null)
                {
                    return this.ustSatzTabelle;
                }
                return this.ustSatzTabelle = new USTSatzMappingCollection();
            }
            set
            {
                this.ustSatzTabelle = value;
            }
        }

        /// <summary>
        /// Gibt an woher die NKHR Kontierung kommt
        /// </summary>
        [DefaultValue(DoppikKontierung.Einnahmeart)]
        [ml_DisplayName(5007, "NKHR Kontierung")]
        [ml_Description(5008, "Gibt an woher die NKHR Kontierung kommt(<BDKAUS> nur bei Doppik)")]
        public DoppikKontierung Kontierung { get; set; }

        /// <summary>
        /// Gibt die Vorgangsart des Veränderungsnachweises an(Start-Datum dient der Angabe des Haushaltsjahres <BDHHJ>)
        /// </summary>
        [ml_DisplayName(5009, "VN-Vorgangsart")]
        [ml_Description(5010, "Gibt die Vorgangsart des Veränderungsnachweises an(Start-Datum dient der Angabe des Haushaltsjahres <BDHHJ>)")]
        public GEObüroEinstellungen.Vorgangsart Veränderungsnachweis
        {
            get
            {
                // A null value is replaced by Vorgangsart.Empty and stored, so readers never
                // receive null.
                if (this.veränderungsnachweis == null)
                {
                    this.veränderungsnachweis = GEObüroEinstellungen.Vorgangsart.Empty;
                }
                return this.veränderungsnachweis;
            }
            set
            {
                this.veränderungsnachweis = value;
            }
        }

        /// <summary>
        /// Gibt den Beziehungstyp an <PDBZT> (3-stellig)
        /// </summary>
        [ml_DisplayName(5011, "Beziehungstyp")]
        [ml_Description(5012, "Gibt den Beziehungstyp an <PDBZT> (3-stellig)")]
        public string Beziehungstyp { get; set; }

        /// <summary>
        /// Stellt ein, ob die Kontonummer und Produktsachkonten abhängig von der Umsatzsteuer und einer internen Verrechnung sind (nur bei NKHR-Kontierung 'Schnittstelle').
        /// /Finanzposition : 'Bezeichnung/ProduktsachkontoUST(maximal 10-stellig)/KontonummerUST(maximal 7-stellig)/ProduktsachkontoUSTfrei(maximal 10-stellig)/KontonummerUSTfrei(maximal 7-stellig)/ProduktsachkontoIntern(maximal 10-stellig)/KontonummerIntern(maximal 7-stellig)'
        /// </summary>
        [TypeConverter(typeof(VELVORA.Core.ComponentModel.JaNeinConverter))]
        [DefaultValue(false)]
        [ml_DisplayName(5013, "Erweiterte Haushaltsführung")]
        [ml_Description(5014, "Stellt ein, ob die Kontonummer und Produktsachkonten abhängig von der Umsatzsteuer und einer internen Verrechnung sind (nur bei NKHR-Kontierung 'Schnittstelle').\n /Finanzposition : 'Bezeichnung/ProduktsachkontoUST(maximal 10-stellig)/KontonummerUST(maximal 7-stellig)/ProduktsachkontoUSTfrei(maximal 10-stellig)/KontonummerUSTfrei(maximal 7-stellig)/ProduktsachkontoIntern(maximal 10-stellig)/KontonummerIntern(maximal 7-stellig)'")]
        public bool ErweiterteHaushaltsführung
        {
            get
            {
                return erweiterteHaushaltsführung;
            }
            set
            {
                erweiterteHaushaltsführung = value;
            }
        }

        /// <summary>
        /// Definieren sie hier ein Konto, dass internen Adressen als Debitorenkonto zugeordnet ist.
        /// </summary>
        [ml_DisplayName(5015, "Konto interner Adressen")]
        [ml_Description(5016, "Definieren sie hier ein Konto, dass internen Adressen als Debitorenkonto zugeordnet ist.")]
        [DefaultValue(null)]
        public GEObüroEinstellungen.Konto KontoInternerAdressen { get; set; }

        /// <summary>
        /// Wenn ja, werden die Ust.-bezogenen Felder <BDUBET>, <BDKUSS> und <BDUSTDAT> bei umsatzsteuerfreien Buchungen unterdrückt.
        /// </summary>
        [ml_DisplayName(5017, "Ust-Felder nur bei Bedarf")]
        [ml_Description(5018, "Wenn ja, werden die Ust.-bezogenen Felder <BDUBET>, <BDKUSS> und <BDUSTDAT> bei umsatzsteuerfreien Buchungen unterdrückt.")]
        [TypeConverter(typeof(VELVORA.Core.ComponentModel.JaNeinConverter))]
        [DefaultValue(false)]
        public bool USTFelderBeiBedarf { get; set; }

        /// <summary>
        /// Definieren sie hier Konfigurationseinstellungen, die die Übergabe von Personenstammdaten betreffen.
        /// </summary>
        [ml_DisplayName(5019, "Personenstammdaten")]
        [ml_Description(5020, "Definieren sie hier Konfigurationseinstellungen, die die Übergabe von Personenstammdaten betreffen.")]
        [DefaultValue("")]
        public KirpEinstellungStammdaten Personenstammdaten
        {
            get
            {
                // Lazily created so that the nested grid entry and PersonenstammdatenDef never
                // return null.
                if (this.personenstammdaten == null)
                {
                    this.personenstammdaten = new KirpEinstellungStammdaten();
                }
                return personenstammdaten;
            }
            set { this.personenstammdaten = value; }
        }

        #region Related Interface

        /// <summary>
        /// The ...Def properties are hidden from the grid and only expose the same objects through
        /// the contract interfaces.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<IUstSatzCodierung> UstSatzTabelleDef
        {
            get { return this.UstSatzTabelle; }
        }

        [Browsable(false)]
        public IVorgangsart VeränderungsnachweisDef
        {
            get { return this.Veränderungsnachweis; }
        }

        [Browsable(false)]
        public IKonto KontoInternerAdressenDef
        {
            get { return this.KontoInternerAdressen; }
        }

        [Browsable(false)]
        public IKirpEinstellungStammdaten PersonenstammdatenDef
        {
            get { return Personenstammdaten; }
        }

        /// <summary>
        /// Passes ustkey by ref to the tax rate table, which may replace it with the mapped code
        /// for ustSatz.
        /// </summary>
        public void ErsetzeInUstSatzTabelle(int ustSatz, ref string ustkey)
        {
            UstSatzTabelle.Ersetze(ustSatz, ref ustkey);
        }

        #endregion
    }

    /// <summary>
    /// Serializable and expandable in the property grid; ToString returns an empty string so the
    /// collapsed row shows no text.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(VELVORA.Core.ComponentModel.ExtendedPropertyConverter))]
    public class KirpEinstellungStammdaten : IKirpEinstellungStammdaten
    {
        /// <summary>
        /// "ZAP" is the initial value and matches DefaultValue, so the grid does not show an
        /// unchanged value as modified.
        /// </summary>
        private string beziehungstypNEUPER = "ZAP";
        /// <summary>
        /// Gibt an, was bei der Übergabe von Personenstammdaten (NEUPER,AENPER) im Feld <PDBZT> ausgegeben wird (maximal 3-stellig).
        /// </summary>
        [ml_DisplayName(5021, "KIRP Beziehungstyp")]
        [ml_Description(5022, "Gibt an, was bei der Übergabe von Personenstammdaten (NEUPER,AENPER) im Feld <PDBZT> ausgegeben wird (maximal 3-stellig).")]
        [DefaultValue("ZAP")]
        public string BeziehungstypNEUPER
        {
            get
            {
                return beziehungstypNEUPER;
            }
            set { beziehungstypNEUPER = value; }
        }

        public override string ToString()
        {
            return "";
        }
    }
}
