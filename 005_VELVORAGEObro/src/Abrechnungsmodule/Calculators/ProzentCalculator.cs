/*
 * Computes a percentage of a base value. The constructor chooses the base source: another
 * calculator that is recalculated on each call, the stored Result of an IResult, or a delegate.
 * The percentage is either a fixed decimal or a delegate. Calculate stores both the base and the
 * product, so callers can read Basis and Result afterwards.
 */
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;
using System;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    public class ProzentCalculator : ICalculator, IResult
    {
        private readonly ICalculator calculator;

        /// <summary>
        /// Used only when prozentFunc is null; it stays zero in the constructors that take a
        /// delegate.
        /// </summary>
        protected readonly decimal prozent;

        private readonly Func<decimal> prozentFunc;

        /// <summary>
        /// Ergebnis einer anderen Berechnung welche als Basis für die Prozentberechnung genutzt wird
        /// </summary>
        private readonly IResult basisResult;

        /// <summary>
        /// Wert zum Berechnen des prozentualen Betrages
        /// </summary>
        private readonly Func<decimal> wert;

        /// <summary>
        /// Wert als Basis auf dem der Prozentwert gerechnet wird.
        /// </summary>
        public decimal Basis { get; private set; }

        public decimal Result { get; private set; }

        /// <summary>
        /// Evaluates the percentage delegate again each time it is read.
        /// </summary>
        public decimal Prozent => GetProzent();

        public ProzentCalculator(Func<decimal> wert, decimal prozent)
        {
            this.wert = wert;
            this.prozent = prozent;
        }

        public ProzentCalculator(IResult result, decimal prozent)
        {
            this.basisResult = result;
            this.prozent = prozent;
        }

        public ProzentCalculator(IResult result, Func<decimal> prozentFunc)
        {
            this.basisResult = result;
            this.prozentFunc = prozentFunc;
        }

        public ProzentCalculator(ICalculator calculator, decimal prozent)
        {
            this.prozent = prozent;
            this.calculator = calculator;
        }

        public ProzentCalculator(ICalculator calculator, Func<decimal> prozentFunc)
        {
            this.prozentFunc = prozentFunc;
            this.calculator = calculator;
        }

        public decimal Calculate()
        {
            var prozent = GetProzent();
            Basis = GetBasis();
            // No rounding: base 250 and 12.5 % give 250 × 12.5 / 100 = 31.25.
            Result = Basis * prozent / 100;
            return Result;
        }

        private decimal GetBasis()
        {
            // A calculator takes precedence and is recalculated; otherwise the IResult's current
            // Result is used, so it must already be calculated, and the wert delegate is called
            // only when there is no IResult.
            return calculator != null ? calculator.Calculate() : (basisResult?.Result ?? wert());
        }

        private decimal GetProzent()
        {
            return prozentFunc == null ? prozent : prozentFunc();
        }
    }
}
