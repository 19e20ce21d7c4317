using VELVORA.GEObüro.Contracts.Abrechnungsmodule;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    public class MaximalGebührCalculator : ICalculator, IResult
    {
        /// <summary>
        /// Maximalgebühr
        /// </summary>
        public decimal MaximalGebühr { get; private set; }

        /// <summary>
        /// Wert auf dem die Maximalgebühr geprüft wird
        /// </summary>
        public IResult Value { get; set; }

        /// <summary>
        /// Maximalgebühr Prüfung setzt _Result = Maximalgebühr wenn Maximalgebühr überschritten wurde
        /// </summary>
        public decimal Result { get; private set; }

        /// <summary>
        /// Also true when the value exactly equals the cap.
        /// </summary>
        public bool IsMaximalgebühr => Result == MaximalGebühr;

        public MaximalGebührCalculator(IResult result, decimal maximalGebühr)
        {
            Value = result;
            MaximalGebühr = maximalGebühr;
        }

        /// <summary>
        /// Maximalgebühr Prüfung 
        /// </summary>
        /// <returns>setzt _Result = Maximalgebühr wenn Maximalgebühr überschritten wurde</returns>
        public decimal Calculate()
        {
            Result = Value.Result > MaximalGebühr ? MaximalGebühr : Value.Result;
            return Result;
        }
    }
}
