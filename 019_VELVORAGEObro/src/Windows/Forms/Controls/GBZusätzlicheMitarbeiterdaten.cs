/*
 * Subclass of GBZusätzlichedaten that passes four fixed Mitarbeiter-related strings to the base
 * constructor.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBZusätzlicheMitarbeiterdaten : GBZusätzlichedaten
    {
        public GBZusätzlicheMitarbeiterdaten() : base("GBMitarbeiterUserdaten", "GBMitarbeiter", "_#Mitarbeiter", "Mitarbeiter")
        {
        }
    }
}
