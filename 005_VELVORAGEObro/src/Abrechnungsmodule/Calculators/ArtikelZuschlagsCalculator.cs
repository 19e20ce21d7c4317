/*
 * Adds a fixed surcharge to the article amount Anzahl × Einzelpreis.
 */
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    public class ArtikelZuschlagsCalculator : ICalculator
    {
        public decimal Zuschlag { get; private set; }
        private ArtikelCalculator artikelCalculator;

        public ArtikelZuschlagsCalculator(IArtikel artikel, decimal zuschlag)
        {
            artikelCalculator = new ArtikelCalculator(artikel);
            Zuschlag = zuschlag;
        }

        public decimal Calculate()
        {
            // The surcharge is added once per call, not per unit: 4 × 2.50 with Zuschlag 3 gives
            // 13.
            return artikelCalculator.Calculate() + Zuschlag;
        }
    }
}
