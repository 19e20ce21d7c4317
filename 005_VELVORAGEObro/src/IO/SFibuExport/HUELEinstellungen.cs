using VELVORA.Core.ComponentModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.SFibu.IO;
using static VELVORA.GEObüro.IO.SFibu;
using VELVORA.GEObüro.ML;
using System.Collections.Generic;
using System.ComponentModel;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    /// <summary>
    /// Die Konfiguration des HÜL-Übergabeweges.
    /// </summary>
    public class HUELEinstellungen: BaseEinstellungen, IHUELEinstellungen
	{
		/// <summary>Ermittelt/bestimmt, ob die Feldlänge aller Felder variabel sind.</summary>
        [DisplayName("Feldlänge aller Felder variabel")]
        [Description("Wenn 'Ja' werden die Daten nicht mehr gekürzt. Stattdessen werden die Werte mit dem '|' Zeichen getrennt ausgegeben.")]
        [TypeConverter(typeof(JaNeinConverter))]
        [DefaultValue(false)]
        public bool FeldLängeDynamisch
        {
            // When true, values are written in full and separated by '|' instead of being cut to
            // fixed widths.
            get;
            set;
        }

        /// <summary>Ermittelt/bestimmt die Mandantennummer für die Datenübergabe im HÜL-Format.</summary>
        [ml_DisplayName(4938, "Mandant")]
        [ml_Description(4939, "Angabe der 2-stelligen Mandantennummer")]
        public int Mandantennummer
        {
            // Stored as int, so a leading zero in the two-digit number is not kept here and must
            // be added when writing.
            get;
            set;
        }

        /// <summary>Ermittelt/bestimmt die Kassenzeichencode für die Datenübergabe im HÜL-Format.</summary>
        [ml_DisplayName(4940, "Kassenzeichenkennung")]
        [ml_Description(4941, "Angabe für das Kassenzeichen, 2 Zeichen")]
        public string Kassenzeichencode
        {
            get;
            set;
        }

        #region  Anreden

        /// <summary>Die Anredenliste.</summary>
        [ml_Description(4446, "Zuordnung der Anrede zu den Anredeschlüsseln")]
        public AnredeCollection Anreden
        {
            // Initialised, so the enumeration below does not fail on a new object unless null is
            // assigned later.
            get;
            set;
        } = new AnredeCollection();

        /// <inheritdoc />
        public IEnumerable<IAnrede> AnredenDef
        {
            get
            {
                foreach (IAnrede a in Anreden)
                    yield return a;
            }
        }

        #endregion

        #region  Kassentexte 1-3
        /// <summary>Ermittelt/bestimmt, ob die Textfelder soll mit den Kundenangaben gefüllt werden soll.
        /// </summary>
        [DefaultValue(HUEL_Kassentext1.Standard)]
        public HUEL_Kassentext1 Kassentext1
        {
            // DefaultValue only controls how the grid shows and resets the value; a new object
            // holds the enum's zero value until set.
            get;
            set;
        }

        /// <summary>Ermittelt/bestimmt, ob die Textfelder soll mit den Kundenangaben gefüllt werden soll.
        /// </summary>
        [DefaultValue(HUEL_Kassentext2.Standard)]
        public HUEL_Kassentext2 Kassentext2
        {
            get;
            set;
        }

        /// <summary>Ermittelt/bestimmt, ob die Textfelder soll mit den Angaben der Rechnung gefüllt werden soll.
        /// </summary>
        [DefaultValue(HUEL_Kassentext3.Standard)]
        public HUEL_Kassentext3 Kassentext3
        {
            get;
            set;
        }

        #endregion

        /// <summary>Ermittelt/bestimmt, wie die Kostenart ermittelt werden soll.
        /// </summary>
        [DefaultValue(HUEL_Kostenart.Standard)]
        public HUEL_Kostenart Kostenart
        {
            // As with the Kassentext properties, DefaultValue does not initialise the property.
            get;
            set;
        }
    }
}
