/*
 * Subclass of GBZusätzlichedaten that passes four fixed Auftrag-related strings to the base
 * constructor.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBZusätzlicheAuftragsdaten : GBZusätzlichedaten
    {
        public GBZusätzlicheAuftragsdaten() : base("GBAuftragUserdaten", "GBAuftrag", "_#Auftrag", "Auftrags")
        {

        }
    }
}
