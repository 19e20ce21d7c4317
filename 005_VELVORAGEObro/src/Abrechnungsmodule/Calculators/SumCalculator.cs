/*
 * Adds up the results of a set of calculators and recalculates each one on every call. The set is
 * either fixed at construction or produced by a delegate, which is invoked again on each
 * Calculate, so the set can change between calls.
 */
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    /// <summary>
    /// Addition aller ausgegeben Calculator Ergebnissen
    /// </summary>
    public class SumCalculator : ICalculator
    {
        private readonly Func<IEnumerable<ICalculator>> calculatorFunc;
        private readonly IEnumerable<ICalculator> calculators;

        public SumCalculator(IEnumerable<ICalculator> calculators)
        {
            this.calculators = calculators;
        }

        public SumCalculator(Func<IEnumerable<ICalculator>> calculatorFunc)
        {
            this.calculatorFunc = calculatorFunc;
        }

        /// <summary>
        /// Addiert alle in der Calculators-List ausgegebenen Calculatoren
        /// </summary>
        public decimal Calculate()
        {
            // An empty set sums to zero; the fixed collection is used whenever one was given,
            // otherwise the delegate.
            return calculators == null ? calculatorFunc().Sum(o => o.Calculate()) : calculators.Sum(o => o.Calculate());
        }
    }
}
