/*
 * A fee position that builds a ZuschlagsCalculator for itself. VariablerBetrag reads from that
 * calculator and is zero when Calculator is null or is of another type.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	using VELVORA.GEObüro.Abrechnungsmodule.Calculators;
	using VELVORA.GEObüro.Contracts.Abrechnungsmodule;

	public class ZuschlagsPosition : GebührenPosition, IZuschlagsPosition
	{
		public decimal Zuschlag { get; set; }

		private ZuschlagsCalculator PositionCalculator => Calculator as ZuschlagsCalculator;

		public decimal VariablerBetrag => PositionCalculator?.VariablerBetrag ?? decimal.Zero;

		protected override ICalculator CreateCalculator() => new ZuschlagsCalculator(this);
	}
}
