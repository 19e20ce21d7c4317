/*
 * Computes a percentage of a single unit price, ignoring any quantity, and stores the value in
 * Result for readers of IResult.
 */
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    public class EinzelpreisProzentCalculator : ICalculator, IResult
    {
        private readonly IEinzelpreis einzelpreis;

        public float Prozent { get; private set; }

        public decimal Result { get; private set; }

        public EinzelpreisProzentCalculator(IEinzelpreis einzelpreis, float prozent)
        {
            this.einzelpreis = einzelpreis;
            Prozent = prozent;
        }

        public decimal Calculate()
        {
            // E.g. Einzelpreis 80 and Prozent 25 gives 80 × 0.25 = 20; the fraction is formed in
            // float first.
            Result = einzelpreis.Einzelpreis * ((decimal)(Prozent / 100f));
            return Result;
        }
    }
}
