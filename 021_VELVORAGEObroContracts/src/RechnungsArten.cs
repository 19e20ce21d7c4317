/*
 * Invoice document kinds, valued 0 to 9 in declaration order and converted for display by
 * GenericEnumConverter. Most members carry ml_Description texts, while Angebot_Runden uses a plain
 * Description.
 */
using VELVORA.Core.ComponentModel;
using MultiLang;

namespace VELVORA.GEObüro.Contracts
{
    [System.ComponentModel.TypeConverter(typeof(GenericEnumConverter))]
    public enum RechnungsArten
    {
        [ml_Description(4559, "Angebot")]
        Angebot,
        [ml_Description(5486, "Auftragsbestätigung")]
        Auftragsbestätigung,
        [ml_Description(5487, "Lieferschein")]
        Lieferschein,
        [ml_Description(1018, "Dokument")]
        Dokument,
        [ml_Description(4562, "Nebenrechnung")]
        Nebenrechnung,
        [ml_Description(5488, "Abschlagsrechnung")]
        Abschlagsrechnung,
        /// <summary>
        /// The member is spelled Schlußrechnung while its text is Schlussrechnung, so lookups by
        /// name must use the ß spelling.
        /// </summary>
        [ml_Description(4560, "Schlussrechnung")]
        Schlußrechnung,
        [ml_Description(2060, "Ansatz")]
        Ansatz,
        [System.ComponentModel.Description("Angebot (gerundet)")]
        Angebot_Runden,
        /// <summary>
        /// Browsable(false) keeps Stornierung out of property grids and lists that honour it, yet 9
        /// stays a valid value.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        Stornierung
    }
}
