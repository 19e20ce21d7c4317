/*
 * Takes a percentage of the fee position amount, with the percentage either fixed at construction
 * or fetched from a delegate on each Calculate.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using System;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    public class GebührenProzentCalculator : GebührenCalculator
    {
        /// <summary>
        /// Set only by the delegate constructor; when it is null, the fixed Prozent is used.
        /// </summary>
        private readonly Func<float> getProzent;

        public float Prozent { get; private set; }
        public decimal ProzentResult { get; private set; }

        public GebührenProzentCalculator(IGebührenPosition position, Func<float> getProzent) : base(position)
        {
            this.getProzent = getProzent;
        }

        public GebührenProzentCalculator(IGebührenPosition position, float prozent) : base(position)
        {
            Prozent = prozent;
        }

        public override decimal Calculate()
        {
            // Re-reading the delegate lets the percentage change between calls, and Prozent then
            // shows the value actually used.
            if (getProzent != null)
                Prozent = getProzent();
            // E.g. amount 200 and Prozent 15 gives 30 in ProzentResult, while the inherited Result
            // keeps 200.
            ProzentResult = base.Calculate() * (decimal)(Prozent / 100f);
            return ProzentResult;
        }
    }
}
