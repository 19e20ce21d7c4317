/*
 * Subclass of GBZusätzlichedaten that passes four fixed Adresse-related strings to the base
 * constructor.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBZusätzlicheAdressdaten : GBZusätzlichedaten
    {
        public GBZusätzlicheAdressdaten() : base("GBAdresseUserdaten", "GBAdresse", "_#Adresse", "Adress")
        {
        }
    }
}
