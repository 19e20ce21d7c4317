/*
 * Takes a percentage of the article amount by scaling the base Anzahl × Einzelpreis product.
 */
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    public class ArtikelProzentCalculator : ArtikelCalculator
    {
        public float Prozent { get; private set; }

        public ArtikelProzentCalculator(IArtikel artikel, float prozent) : base(artikel)
        {
            Prozent = prozent;
        }

        public override decimal Calculate()
        {
            // Prozent / 100 is formed in float before conversion to decimal; Result keeps the
            // unscaled base amount, not the percentage.
            return base.Calculate() * ((decimal)(Prozent / 100f));
        }
    }
}
