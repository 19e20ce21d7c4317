/*
 * Turns an Automatik choice into one of the two static Unterlagen totals: the Kostenordnung total,
 * the Gebühren-Nebenkosten total, or, for any other value, whichever of the two applies.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	using VELVORA.GEObüro.Abrechnungsmodule.Calculators;

	public class UnterlagenConverter : EnumMoneyConverter
	{
		
		/// <inheritdoc />
		public UnterlagenConverter()
			: base(typeof(AnsatzKonfigurationen.Automatik)) { }

		/// <inheritdoc />
		public override decimal GetBetrag(object value)
		{
			// The value must be a boxed Automatik. Any other type fails the unboxing cast, and
			// null throws as well.
			switch ((AnsatzKonfigurationen.Automatik)value)
			{
				case AnsatzKonfigurationen.Automatik.Kostenordnung:
				{
					return UnterlagenBerechnung.GesamtUnterlagenBetrag;
				}
				case AnsatzKonfigurationen.Automatik.Nebenkosten:
				{
					return Standard.UnterlagenGebührenNebenkostenBerechnung.GesamtUnterlagenBetrag;
				}
				default:
				{
					// The Kostenordnung total wins only when it is positive. For example, totals
					// of 0 and 12.50 give 12.50, and a negative Kostenordnung total also falls
					// through to the Nebenkosten total.
					return UnterlagenBerechnung.GesamtUnterlagenBetrag > 0 ? UnterlagenBerechnung.GesamtUnterlagenBetrag : Standard.UnterlagenGebührenNebenkostenBerechnung.GesamtUnterlagenBetrag;
				}
			}
		}
	}
}
