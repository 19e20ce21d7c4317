/*
 * A sum calculation whose Betrag is marked for two money decimals, and whose money rounding is
 * forced to two places.
 */
using VELVORA.GEObüro.IO.Kommandos;

namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	public class BruttoSummenBerechnung : SummenBerechnung
	{
		public BruttoSummenBerechnung()
		{
			ForcePrecisionForMoneyRound = 2;
		}

		[MoneyNachkommastellenKommando(2)]
		public override decimal Betrag
		{
			get
			{
				return base.Betrag;
			}
			set
			{
				base.Betrag = value;
			}
		}
	}
}
