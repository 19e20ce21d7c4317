using VELVORA.GEObüro.Contracts.Abrechnungsmodule;

namespace VELVORA.GEObüro.Abrechnungsmodule.Calculators
{
    public class MindestGebührCalculator : ICalculator, IResult
    {
        /// <summary>
        /// Mindestgebühr
        /// </summary>
        public decimal MindestGebühr { get; }

        /// <summary>
        /// Wert auf dem die Mindestgebühr berechnet wird
        /// </summary>
        public IResult Value { get; set; }

        /// <summary>
        /// True wenn Mindestgebühr vorhanden ist.
        /// </summary>
        public bool IsMindestgebühr { get; private set; }

        public MindestGebührCalculator(IResult result, decimal mindestGebühr)
        {
            Value = result;
            MindestGebühr = mindestGebühr;
        }

        /// <summary>
        /// The comparison is strict, so a value equal to the minimum is not flagged. Value.Result
        /// is not recalculated here. For example, 40 with minimum 50 gives 50.
        /// </summary>
        public decimal Calculate()
        {
            IsMindestgebühr = Value.Result < MindestGebühr;
            Result = IsMindestgebühr ? MindestGebühr : Value.Result;
            return Result;
        }

        public decimal Result { get; private set; }
    }
}
