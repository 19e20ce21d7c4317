/*
 * Applies a minimum fee to an article amount: an ArtikelCalculator supplies the base value, and a
 * MindestGebührCalculator reads that calculator's Result and raises it to the minimum when it is
 * lower.
 */
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    public class ArtikelMindestGebührCalculator : ICalculator, IMindestgebühr
    {
        private MindestGebührCalculator mindestGebührCalculator;
        private ArtikelCalculator artikelCalculator;

        public bool IsMindestgebühr { get => mindestGebührCalculator.IsMindestgebühr; }

        public ArtikelMindestGebührCalculator(IArtikel artikel, decimal mindestGebühr)
        {
            artikelCalculator = new ArtikelCalculator(artikel);
            mindestGebührCalculator = new MindestGebührCalculator(artikelCalculator, mindestGebühr);
        }

        public decimal Calculate()
        {
            // Must run first, because the minimum check reads artikelCalculator.Result, which only
            // this call refreshes; e.g. 3 × 2 = 6 with minimum 10 returns 10 and IsMindestgebühr
            // becomes true.
            artikelCalculator.Calculate();
            return mindestGebührCalculator.Calculate();
        }
    }
}
