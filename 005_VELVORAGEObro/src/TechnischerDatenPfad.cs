/*
 * Path entry for a technical program. It only adds localized category and description attributes
 * to the inherited Pfad, keeps the trailing-backslash rule, and defaults to an empty path.
 */
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro
{
    public class TechnischerDatenPfad : PfadInfo
    {
        [ml_Category(282, "Daten")]
        [ml_Description(5611, "Pfad der Anwendung.")]
        public override string Pfad
        {
            get
            {
                return base.Pfad;
            }
            set
            {
                base.Pfad = value;
            }
        }

        public TechnischerDatenPfad() : this("")
        {
        }

        public TechnischerDatenPfad(string pfad) : base(pfad)
        {
        }
    }
}
