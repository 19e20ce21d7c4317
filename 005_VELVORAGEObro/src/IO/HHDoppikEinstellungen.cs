/*
 * Holds the user-editable settings of the HHDoppik transfer as plain fields behind properties.
 * Each property carries a localized display name and description, given as a text id plus a German
 * fallback, for a property editor. The recipient is shown and edited through AdressConverter and
 * AdressEditor. Verwendungszweck and Buchungstext fall back to placeholder templates while empty,
 * and Haushaltsjahr starts at the year current when the instance is created.
 */
using System.ComponentModel;
using System.Drawing.Design;
using VELVORA.GEObüro.ML;
using static VELVORA.GEObüro.Parameter.GEObüroEinstellungen;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.IO.SFibuExport;

namespace VELVORA.GEObüro.IO
{
    public class HHDoppikEinstellungen : BaseEinstellungen, IHHDoppikEinstellungen
    {
        /// <summary>
        /// Default prefix written before the PK number; any assigned value, including an empty
        /// string, is kept as given.
        /// </summary>
        private string pkVorsatz = "01.";
        private string verwendungszweck = string.Empty;
        private string buchungstext = string.Empty;

        /// <summary>
        /// Stored as an untyped object and the setter accepts any value; the type converter and
        /// editor decide how it is shown and chosen.
        /// </summary>
        [ml_DisplayName(4921, "Empfänger-Adresse")]
        [TypeConverter(typeof(AdressConverter))]
        [Editor(typeof(AdressEditor), typeof(UITypeEditor))]
        [ml_Description(4922, "Angabe der Adresse des Empfängers der Übergabedatei.")]
        public object Empfänger
        {
            get { return empfänger; }
            set { empfänger = value; }
        }

        [ml_DisplayName(4923, "PK Nummern Vorsatz")]
        [ml_Description(4924, "String, der vor der PK Nummer ausgegeben wird")]
        public string PkVorsatz
        {
            get { return pkVorsatz; }
            set { pkVorsatz = value; }
        }

        [ml_DisplayName(4444, "Gemeindekennziffer")]
        [ml_Description(4445, "Gemeindekennzeichen, numerisch, 2-stellig")]
        public string Gkz
        {
            get { return gkz; }
            set { gkz = value; }
        }

        [ml_DisplayName(1076, "Verwendungszweck")]
        [ml_Description(4925, "Verwendungszweck, Benutzung von Variablen möglich, z.B. $a=Auftragsnummer. Siehe Online-Hilfe: Technische Daten, Platzhalter")]
        public string Verwendungszweck
        {
            // An empty stored value yields the template "Rechnung $r"; since Length is read, the
            // field must not be set to null.
            get { return verwendungszweck.Length > 0 ? verwendungszweck : "Rechnung $r"; }
            set { verwendungszweck = value; }
        }

        [ml_DisplayName(1541, "Buchungstext")]
        [ml_Description(4926, "Buchungstext, Benutzung von Variablen möglich, z.B. $a=Auftragsnummer. Siehe Online-Hilfe: Technische Daten, Platzhalter")]
        public string Buchungstext
        {
            // Same fallback rule as Verwendungszweck, with "$r" alone as the template.
            get { return buchungstext.Length > 0 ? buchungstext : "$r"; }
            set { buchungstext = value; }
        }

        private string produktnummer = "512101";
        /// <summary>
        /// Evaluated once per instance at construction; it does not follow the clock afterwards.
        /// </summary>
        private int haushaltsjahr = System.DateTime.Now.Year;
        private object empfänger;
        private string gkz;

        [ml_DisplayName(4927, "Produktnummer")]
        [ml_Description(4928, "Gibt die Produktnummer bzw. das Kernamt an.")]
        public string Produktnummer
        {
            get { return produktnummer; }
            set { produktnummer = value; }
        }

        [ml_DisplayName(4929, "Haushaltsjahr")]
        [ml_Description(4930, "Gibt das Haushaltsjahr an.")]
        public int Haushaltsjahr
        {
            get { return haushaltsjahr; }
            set { haushaltsjahr = value; }
        }
    }
}
