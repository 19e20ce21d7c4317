/*
 * Adds each amount to the static GesamtUnterlagenBetrag only when Unterlagengebühr billing from
 * the Kostenordnung is enabled. StandardAbrechnungsmodul.ResetBerechnungen zeroes this total in
 * phase 0, and UnterlagenConverter reads it.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	using VELVORA.GEObüro.Contracts.Abrechnungsmodule;

	public class UnterlagenBerechnung : ÜbersichtsItemBerechnung
	{
		public static decimal GesamtUnterlagenBetrag;

		protected override bool IsGebührenAbrechnungAktiv() 
			=> AbrechnungsartBerechnung.BerechnungsInfo.UnterlagengebührFromKostenordnungAbrechnen;

		protected override void AddToGesamtBetrag(decimal betrag)
			=> GesamtUnterlagenBetrag += betrag;
	}
}
