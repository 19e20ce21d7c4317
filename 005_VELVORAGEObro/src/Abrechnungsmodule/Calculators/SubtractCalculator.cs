using VELVORA.GEObüro.Contracts.Abrechnungsmodule;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    /// <summary>
    /// Subtrahiert die Ergebnisse des zweiten Calculators vom ersten Calculator.
    /// </summary>
    public class SubtractCalculator : ICalculator
    {
        /// <summary>
        /// Ergebnis des Minuenden Calculators
        /// </summary>
        public decimal Minuend { get; private set; }

        /// <summary>
        /// Ergebnis des Substrahenden Calculators
        /// </summary>
        public decimal Subtrahend { get; private set; }

        private readonly ICalculator minuendCalculator;
        private readonly ICalculator substrahendCalculator;

        public SubtractCalculator(ICalculator minuendCalculator, ICalculator substrahendCalculator)
        {
            this.substrahendCalculator = substrahendCalculator;
            this.minuendCalculator = minuendCalculator;
        }

        /// <summary>
        /// The minuend is always evaluated before the subtrahend, and both are kept for display.
        /// For example, 500 − 120 = 380.
        /// </summary>
        public decimal Calculate()
        {
            Minuend = minuendCalculator.Calculate();
            Subtrahend = substrahendCalculator.Calculate();
            return Minuend - Subtrahend;
        }
    }
}
