using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Contracts.SFibu.IO;

namespace VELVORA.GEObüro.IO.SFibuExport
{
    /// <summary>
    /// Diese Klasse enthält die Parameter für das NW-Format.
    /// </summary>
    public class NWEinstellungen : BaseEinstellungen, INWEinstellungen
    {
        private string haushaltsstelle;
        /// <summary>
        /// Angabe der Haushaltsstelle. Diese kann auftragsartspezifisch definiert werden (Format: <AUFART>:<HS>;<AUFART>:<HS>;...;<HS>).
        /// Die Haushaltsstelle ohne Auftragsart wird für alle Aufträge verwendet, denen keine Haushaltsstelle zugewiesen wurde.
        /// </summary>
        [ml_DisplayName(1639, "Haushaltsstelle")]
        [ml_Description(5051, "Angabe der Haushaltsstelle. Diese kann auftragsartspezifisch definiert werden (Format: <AUFART>:<HS>;<AUFART>:<HS>;...;<HS>). Die Haushaltsstelle ohne Auftragsart wird für alle Aufträge verwendet, denen keine Haushaltsstelle zugewiesen wurde.")]
        public string Haushaltsstelle
        {
            get
            {
                // The stored value is passed through evtlConvert with the key "HAUSHALTSSTELLE" on
                // each read. The string keeps the form AUFART:HS;...;HS, and the last part without
                // a prefix applies to all remaining order types.
                evtlConvert(ref haushaltsstelle, "HAUSHALTSSTELLE");
                return haushaltsstelle;
            }
            set
            {
                haushaltsstelle = value;
            }
        }
    }
}
