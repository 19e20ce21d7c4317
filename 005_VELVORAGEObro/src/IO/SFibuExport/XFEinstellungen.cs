/*
 * Holds the settings for the XFinanz interface export, labelled and described for a property
 * editor. Three texts, the file name pattern, the purpose text and the booking text, return a
 * built-in default while their backing text is empty. The remaining properties are plain auto
 * properties that store their values unchecked.
 */
namespace VELVORA.GEObüro.IO.SFibuExport
{
    using VELVORA.GEObüro.ML;
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using VELVORA.GEObüro.Contracts.SFibu;

    public class XFEinstellungen : BaseEinstellungen, VELVORA.GEObüro.Contracts.SFibu.IO.IXFEinstellungen
    {
        /// <summary>
        /// Backing fields start empty, so the getters below return their defaults until a value is
        /// set.
        /// </summary>
        private string dateiname = string.Empty;
        private string verwendungszweck = string.Empty;
        private string buchungstext = string.Empty;

        [ml_DisplayName(4923, "PK Nummern Vorsatz")]
        [ml_Description(4924, "String, der vor der PK Nummer ausgegeben wird")]
        public string PkVorsatz { get; set; } = "01";

        [ml_DisplayName(4921, "Empfänger-Adresse")]
        [TypeConverter(typeof(Parameter.GEObüroEinstellungen.AdressConverter))]
        [Editor(typeof(Parameter.GEObüroEinstellungen.AdressEditor), typeof(UITypeEditor))]
        [ml_Description(4922, "Angabe der Adresse des Empfängers der Übergabedatei.")]
        public object Empfänger { get; set; }

        [ml_DisplayName(4444, "Gemeindekennziffer")]
        [ml_Description(4445, "Gemeindekennzeichen, numerisch, 2-stellig")]
        public string Gkz { get; set; }

        [ml_Description(5658, "Angabe des Formats für den Dateinamen. Bei einem leeren Format wird der Standard-Wert eingestellt.")]
        public string Dateiname
        {
            get
            {
                // Only an exact empty string triggers the default pattern; a value of only spaces
                // is returned as is.
                if (this.dateiname == string.Empty)
                {
                    return @"X\FinGEOyyMMddhhmmss.x\ml";
                }
                else
                {
                    return this.dateiname;
                }
            }
            set
            {
                this.dateiname = value;
            }
        }

        [ml_DisplayName(1076, "Verwendungszweck")]
        [ml_Description(4925, @"Verwendungszweck, Benutzung von Variablen möglich, z.B. $a=Auftragsnummer. Siehe Online-Hilfe: Technische Daten, Platzhalter")]
        public string Verwendungszweck
        {
            get
            {
                // Reads Length, so the getter requires a non-null field; any non-empty text, even
                // spaces, replaces the default "Rechnung $r".
                if (this.verwendungszweck.Length > 0)
                {
                    return verwendungszweck;
                }
                else
                {
                    return "Rechnung $r";
                }
            }
            set
            {
                this.verwendungszweck = value;
            }
        }
        [ml_DisplayName(1541, "Buchungstext")]
        [ml_Description(4926, @"Buchungstext, Benutzung von Variablen möglich, z.B. $a=Auftragsnummer. Siehe Online-Hilfe: Technische Daten, Platzhalter")]
        public string Buchungstext
        {
            get
            {
                // Same rule as Verwendungszweck, with "$r" alone as default.
                if (this.buchungstext.Length > 0)
                {
                    return this.buchungstext;
                }
                else
                {
                    return "$r";
                }
            }
            set
            {
                this.buchungstext = value;
            }
        }

        /// <summary>
        /// Stores the raw string only; this class neither splits it at the slashes nor checks the
        /// count of values.
        /// </summary>
        [DisplayName("Produkt")]
        [Description("Angabe des Produkts je nach Umsatzsteuersatz (Format 123/456/789 für 19%/7%/0%).\r\nIst nur ein Produkt angegeben, wird dieses für alle Umsatzsteuersätze verwendet.")]
        public string Produkt { get; set; }

        [DisplayName("Konto")]
        [Description("Angabe des Kontos je nach Umsatzsteuersatz (Format 123/456/789 für 19%/7%/0%).\r\nIst nur ein Konto angegeben, wird dieses für alle Umsatzsteuersätze verwendet.")]
        public string Konto { get; set; }

        [DisplayName("Mehrwertsteuer Kennung")]
        [Description("Angabe der Mehrwertsteuer Kennung je nach Umsatzsteuersatz (Format 123/456/789 für 19%/7%/0%).\r\nIst nur eine Mehrwertsteuer Kennung angegeben, wird dieses für alle Umsatzsteuersätze verwendet.")]
        public string UstKennung { get; set; }

        /// <summary>
        /// Nullable, so an unset key stays distinct from 0.
        /// </summary>
        [DisplayName("AGS")]
        [Description("Angabe des Amtlichen Gemeindeschlüssels")]
        public int? AGS { get; set; }

        /// <summary>
        /// Holds the enum's zero value until set.
        /// </summary>
        [DisplayName("Format der Schnittstellen-Ausgabe")]
        [Description("Gibt an in welchem Format die XFinanz-Schnittstelle exportiert werden.")]
        public XFAusgabeArt AusgabeArt { get; set; }
    }
}
