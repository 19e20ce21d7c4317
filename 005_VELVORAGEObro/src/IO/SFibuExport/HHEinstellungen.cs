/*
 * Holds the settings of the HH export route as plain fields that are edited through the property
 * grid. There is no Converter, and no installation parameters are read. Defaults come from the
 * field initializers and from the getters of Verwendungszweck and Buchungstext, which return a
 * placeholder template when nothing is stored. The Empfänger address is edited with AdressEditor
 * and displayed through AdressConverter.
 */
using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using VELVORA.GEObüro.ML;
using static VELVORA.GEObüro.Parameter.GEObüroEinstellungen;
using System.ComponentModel;
using System.Drawing.Design;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    /// <summary>Die HH Einstellungen für den HH-Übergabeweg.</summary>
    public class HHEinstellungen : BaseEinstellungen, IHHEinstellungen
    {
        #region  Felder

        /// <summary>
        /// Typed as object, this field holds whatever the assigned address editor sets, and it is
        /// null until set.
        /// </summary>
        private object empfänger;
        private string gkz;
        /// <summary>
        /// Defaults to "01.", the prefix printed before the PK number.
        /// </summary>
        private string pkVorsatz = "01.";
        private string verwendungszweck = string.Empty;
        private string buchungstext = string.Empty;

        #endregion

        #region  HHEinstellungen Propertys

        /// <summary>Die Empfängeradresse(Wird im Slider angegeben).</summary>
        [ml_DisplayName(4921, "Empfänger-Adresse")]
        [TypeConverter(typeof(AdressConverter))]
        [Editor(typeof(AdressEditor), typeof(UITypeEditor))]
        [ml_Description(4922, "Angabe der Adresse des Empfängers der Übergabedatei.")]
        public object Empfänger
        {
            get
            {
                return empfänger;
            }

            set
            {
                empfänger = value;
            }
        }

        /// <summary>Das Präfix(erste 3 Stellen) der PK-Nummer. Unterscheidet nach Art der Faktura F(01) V(02) R(03).</summary>
        [ml_DisplayName(4923, "PK Nummern Vorsatz")]
        [ml_Description(4924, "String, der vor der PK Nummer ausgegeben wird")]
        public string PkVorsatz
        {
            get
            {
                return pkVorsatz;
            }

            set
            {
                pkVorsatz = value;
            }
        }

        /// <summary>Die Gemeindekennziffer für diese Übergabe(wird zum Überschreiben der bereits bei der Stammdaten-Erfassung gepflegten Gemeindenkennziffer verwendet).
        /// </summary>
        [ml_DisplayName(4444, "Gemeindekennziffer")]
        [ml_Description(4445, "Gemeindekennzeichen, numerisch, 2-stellig")]
        public string Gkz
        {
            get
            {
                // Has no default, so it is null until set, and it is not filled from installation
                // parameters.
                return gkz;
            }

            set
            {
                gkz = value;
            }
        }

        /// <summary>Der Verwendungszweck, welcher für alle Datensätze verwendet wird (Überschreibt den Verwendungszweck der jeweiligen Rechnung). </summary>
        [ml_DisplayName(1076, "Verwendungszweck")]
        [ml_Description(4925, "Verwendungszweck, Benutzung von Variablen möglich, z.B. $a=Auftragsnummer. Siehe Online-Hilfe: Technische Daten, Platzhalter")]
        public string Verwendungszweck
        {
            get
            {
                // An empty stored value reads as "Rechnung $r". Clearing the text therefore
                // restores the default template, while the field itself stays empty. $r is one of
                // the placeholders named in the description attribute.
                if (verwendungszweck.Length <= 0)
                    return "Rechnung $r";
                return verwendungszweck;
            }

            set
            {
                verwendungszweck = value;
            }
        }

        /// <summary>Der Buchungstext, welcher für alle Datensätze verwendet wird.</summary>
        [ml_DisplayName(1541, "Buchungstext")]
        [ml_Description(4926, "Buchungstext, Benutzung von Variablen möglich, z.B. $a=Auftragsnummer. Siehe Online-Hilfe: Technische Daten, Platzhalter")]
        public string Buchungstext
        {
            get
            {
                // Follows the same rule as Verwendungszweck: an empty value reads as the bare "$r"
                // placeholder, so the getter never returns empty text.
                if (buchungstext.Length <= 0)
                    return "$r";
                return buchungstext;
            }

            set
            {
                buchungstext = value;
            }
        }

        #endregion
    }
}
