/*
 * Adds a fixed base fee on top of the fee position amount.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    public class GebührenMitGrundgebührCalculator : GebührenCalculator
    {
        private readonly decimal grundgebühr;

        public GebührenMitGrundgebührCalculator(IGebührenPosition gebührenPosition, decimal grundgebühr) : base(gebührenPosition)
        {
            this.grundgebühr = grundgebühr;
        }

        public override decimal Calculate()
        {
            // The inherited Result keeps only Anzahl × Gebühr, while the returned value includes
            // the base fee, e.g. 37.5 + 20 = 57.5.
            return base.Calculate() + grundgebühr;
        }
    }
}
