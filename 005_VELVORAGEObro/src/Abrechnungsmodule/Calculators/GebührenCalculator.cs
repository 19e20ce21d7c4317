/*
 * Computes a fee position amount as Anzahl × Gebühr and stores it in Result; other calculators
 * derive from it or wrap it and reuse that Result as their base.
 */
using System;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    public class GebührenCalculator : ICalculator, IResult
    {
        private readonly IGebührenPosition gebührenPosition;

        public decimal Gebühr => gebührenPosition.Gebühr;

        public decimal Result { get; private set; }

        public GebührenCalculator(IGebührenPosition gebührenPosition)
        {
            this.gebührenPosition = gebührenPosition;
        }

        public virtual decimal Calculate()
        {
            // Anzahl is converted with Convert.ToDecimal before multiplying; e.g. Anzahl 3 and
            // Gebühr 12.5 gives 37.5.
            Result = Convert.ToDecimal(gebührenPosition.Anzahl) * gebührenPosition.Gebühr;
            return Result;
        }
    }
}
