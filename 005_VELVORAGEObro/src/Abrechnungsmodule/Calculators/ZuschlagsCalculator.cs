/*
 * Computes a surcharge position as its variable amount, Anzahl × Gebühr via a GebührenCalculator,
 * plus its fixed Zuschlag.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    public class ZuschlagsCalculator : ICalculator
    {
        private readonly IZuschlagsPosition zuschlagsPosition;

        public decimal VariablerBetrag { get; private set; }

        public ZuschlagsCalculator(IZuschlagsPosition zuschlagsPosition)
        {
            this.zuschlagsPosition = zuschlagsPosition;
        }

        public decimal Calculate()
        {
            // The surcharge position also serves as the fee position here, and VariablerBetrag
            // keeps the part without the surcharge; e.g. 2 × 15 = 30 with Zuschlag 5 returns 35.
            var gebührenCalculator = new GebührenCalculator(zuschlagsPosition);
            VariablerBetrag = gebührenCalculator.Calculate();
            return VariablerBetrag + zuschlagsPosition.Zuschlag;
        }
    }
}
