/*
 * Computes a fee position amount, raises it to a minimum fee if lower, and then takes a percentage
 * of that. The object passes itself as the IResult input of both a ProzentCalculator and a
 * MindestGebührCalculator, and rewrites its own Result between their calls so each step reads the
 * value of the step before.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;
using System;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    public class GebührenProzentMitMindestgebührCalculator : ICalculator, IResult
    {
        private readonly GebührenCalculator gebührenCalculator;
        private readonly decimal mindestgebühr;
        private readonly Func<float> getProzent;

        public decimal Result { get; private set; }
        public decimal GebührProzentOhneMindestgebühr { get; private set; }
        public bool IsMindestgebühr { get; private set; }

        public GebührenProzentMitMindestgebührCalculator(
            IGebührenPosition gebührenPosition, Func<float> getProzent, decimal mindestgebühr)
        {
            gebührenCalculator = new GebührenCalculator(gebührenPosition);
            this.mindestgebühr = mindestgebühr;
            this.getProzent = getProzent;
        }

        public decimal Calculate()
        {
            // Both helpers are rebuilt on each call, so the percentage delegate is read fresh each
            // time; its float value becomes decimal via Convert.ToDecimal.
            var prozentCalculator = new ProzentCalculator((IResult)this, Convert.ToDecimal(getProzent()));
            var mindestGebührCalculator = new MindestGebührCalculator(this, mindestgebühr);

            Result = gebührenCalculator.Calculate();
            // Percentage of the raw amount, taken before the minimum is applied.
            GebührProzentOhneMindestgebühr = prozentCalculator.Calculate();
            Result = mindestGebührCalculator.Calculate();
            IsMindestgebühr = mindestGebührCalculator.IsMindestgebühr;
            // Order matters, because this reads the Result just set by the minimum step; e.g.
            // amount 40, minimum 100 and 10 % give 4 without the minimum and 10 as Result.
            Result = prozentCalculator.Calculate();

            return Result;
        }
    }
}
