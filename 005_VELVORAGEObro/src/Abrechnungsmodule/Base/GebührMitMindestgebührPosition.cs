/*
 * A fee position with a minimum fee, calculated by a GebührMitMindestgebührCalculator built from
 * this position and Mindestgebühr. IsMindestgebühr, BasisBetrag and Result read from the current
 * Calculator when it is of that type, and otherwise fall back to false or 0. Mindestgebühr is
 * excluded from XML serialisation, so a deserialised position keeps 0 unless it is set again.
 */
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.Windows.Forms;
using System.CodeDom;
using System.ComponentModel;
using System.Xml.Serialization;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Abrechnungsmodule.Calculators;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class GebührMitMindestgebührPosition : KOBerechnung, IGebührenPosition, IResult
	{
		public decimal Gebühr { get; set; }

		[XmlIgnore]
		public decimal Mindestgebühr { get; set; }

		public virtual bool IsMindestgebühr {
			get {
				return gebührMitMindestgebührCalculator?.IsMindestgebühr ?? false;
			}
		}

		public virtual decimal BasisBetrag {
			get {
				return gebührMitMindestgebührCalculator?.BasisBetrag ?? 0;
			}
		}

		private GebührMitMindestgebührCalculator gebührMitMindestgebührCalculator {
			get {
				return Calculator as GebührMitMindestgebührCalculator;
			}
		}

		public decimal Result {
			get {
				return gebührMitMindestgebührCalculator?.Result ?? 0;
			}
		}

		[DefaultValue(true)]
		public bool Abrechnen { get; set; } = true;

		public GebührMitMindestgebührPosition() {
			SerializeAnzahl = true;
		}

		public GebührMitMindestgebührPosition(decimal gebühr, decimal mindestgebühr)
			: this() {
			Gebühr = gebühr;
			Mindestgebühr = mindestgebühr;
		}

		protected override bool isEmpty() {
			// The position counts as empty when the count is 0, the fee is 0, or it is not billed.
			return Anzahl == 0 || Gebühr == 0 || !Abrechnen;
		}

		protected override ICalculator CreateCalculator() {
			return new GebührMitMindestgebührCalculator(this, Mindestgebühr);
		}

	}
}
