/*
 * A fee position calculated by GebührenCalculator. The default for Abrechnen comes from the
 * constructor and is applied only on the first article-master initialisation, so a refresh keeps
 * the current value. Passing null keeps true as the default.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Calculators;
using VELVORA.GEObüro.Contracts.Abrechnungsmodule;
using System.ComponentModel;

namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	public class GebührenPosition : KOBerechnung, IGebührenPosition, IKostenordnungsBerechnung {

		public virtual decimal Gebühr { get; set; }

		[DefaultValue(true)]
		public bool Abrechnen { get; set; }

		private readonly bool abrechnenDefault = true;

		public GebührenPosition(decimal gebühr, bool? abrechnenDefault = true)
			: this() {
			Gebühr = gebühr;

			if (abrechnenDefault.HasValue) {
				this.abrechnenDefault = abrechnenDefault.Value;
			}
		}

		public GebührenPosition() {
			SerializeAnzahl = true;
		}

		protected override bool isEmpty() {
			return Anzahl == 0 || Gebühr == 0 || !Abrechnen;
		}

		protected override ICalculator CreateCalculator() {
			return new GebührenCalculator(this);
		}

		protected override void initArtikelstamm(System.Guid abrechnungsartGuid, bool refresh) {
			base.initArtikelstamm(abrechnungsartGuid, refresh);
			if (!refresh) {
				Abrechnen = abrechnenDefault;
			}
		}

	}
}
