using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    public class GebührMitMindestgebührCalculator : ICalculator, IResult
    {
        /// <summary>
        /// Interner Gebühren Calculator welcher die Ausgangssituation als Gebührenposition übergeben bekommt
        /// </summary>
        public GebührenCalculator GebührenCalculator { get; }

        /// <summary>
        /// Interner Mindestgebühren Calculator
        /// </summary>
        public MindestGebührCalculator MindestgebührCalculator { get; }

        /// <summary>
        /// Gibt an ob die Mindestgebühr abgerechnet wurde
        /// </summary>
        public bool IsMindestgebühr { get; private set; }

        /// <summary>
        /// Endergebnis der Berechnung
        /// </summary>
        public decimal Result { get; private set; }

        /// <summary>
        /// Wert Basis auf dem das Endergebnis basiert
        /// </summary>
        public decimal BasisBetrag { get; private set; }

        public GebührMitMindestgebührCalculator(IGebührenPosition gebührenPosition, decimal mindestgebühr)
        {
            GebührenCalculator = new GebührenCalculator(gebührenPosition);
            MindestgebührCalculator = new MindestGebührCalculator(this, mindestgebühr);
        }

        /// <summary>
        /// Result must hold the base amount before the minimum is applied, because
        /// MindestgebührCalculator reads it from this object.
        /// </summary>
        public decimal Calculate()
        {
            BasisBetrag = Result = GebührenCalculator.Calculate();
            // A zero amount bills nothing instead of the minimum. A negative amount still falls
            // below the minimum and is raised to it. For example, 30 with minimum 50 gives 50.
            if (BasisBetrag == decimal.Zero)
            {
                Result = decimal.Zero;
                IsMindestgebühr = false;
                return Result;
            }
            Result = MindestgebührCalculator.Calculate();
            IsMindestgebühr = MindestgebührCalculator.IsMindestgebühr;
            return Result;
        }
    }
}
