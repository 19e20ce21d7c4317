/*
 * Takes a percentage of another result and raises it to a minimum fee, returning zero when the
 * base is zero or negative. The MindestGebührCalculator reads the ProzentCalculator's Result, so
 * the percentage must be computed first; the public properties pass through the inner calculators'
 * values.
 */
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;
using System;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    public class ProzentMitMindestgebührCalculator : ICalculator, IResult
    {
        private readonly ProzentCalculator prozentCalculator;
        private readonly MindestGebührCalculator mindestgebührCalculator;

        public bool IsMindestgebühr { get => mindestgebührCalculator.IsMindestgebühr; }
        public decimal Mindestgebühr { get => mindestgebührCalculator.MindestGebühr; }
        public decimal BasisBetrag { get => prozentCalculator.Basis; }
        public decimal ProzentBetrag { get => prozentCalculator.Result; }

        public decimal Result { get; private set; }

        public ProzentMitMindestgebührCalculator(IResult result, float prozent, decimal mindestgebühr)
        {
            // The float percentage becomes decimal via Convert.ToDecimal.
            prozentCalculator = new ProzentCalculator(result, Convert.ToDecimal(prozent));
            mindestgebührCalculator = new MindestGebührCalculator(prozentCalculator, mindestgebühr);
        }

        public decimal Calculate()
        {
            prozentCalculator.Calculate();
            Result = mindestgebührCalculator.Calculate();
            // Result still holds the minimum fee at this point and only the return value drops to
            // zero; e.g. base 0 with minimum 15 returns 0 while Result is 15.
            if (prozentCalculator.Basis <= decimal.Zero)
            {
                return decimal.Zero;
            }
            return Result;
        }
    }
}
