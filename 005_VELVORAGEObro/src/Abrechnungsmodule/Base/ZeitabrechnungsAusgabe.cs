/*
 * Presents one time-billing position for output, using the Mitarbeitergruppe that the calculator's
 * configuration resolves once, at construction. The position's own hourly rate is used unless it
 * is 0, in which case the group's rate applies. The amount is hours times that price, so 2.5 hours
 * at 80 gives 200.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	using VELVORA.GEObüro.Abrechnungsmodule.Calculators;
	using System.Diagnostics.CodeAnalysis;

	public class ZeitabrechnungsAusgabe
	{
		private AbrechnungsmodulKonfiguration.Mitarbeitergruppe gruppe;
		private ZeitabrechnungsPosition zeitabrechnungsPosition;

		public float Anzahl => zeitabrechnungsPosition.Dauer;

		public decimal Einzelpreis => zeitabrechnungsPosition.Stundensatz != 0 ? zeitabrechnungsPosition.Stundensatz : gruppe.StundenSatz;

		public decimal Betrag => (decimal)Anzahl * Einzelpreis;

		public string Name => gruppe.Name;

		public string Position => gruppe.Position;

		public ZeitabrechnungsAusgabe(ZeitabrechnungsPosition zeitabrechnungsPosition, ZeitabrechnungsCalculator zeitabrechnungsCalculator)
		{
			this.zeitabrechnungsPosition = zeitabrechnungsPosition;
			// Passes Innen together with its negation, so the lookup is asked for exactly one of
			// inside or outside.
			this.gruppe = zeitabrechnungsCalculator.Konfiguration.GetGruppe(this.zeitabrechnungsPosition.GruppenTyp, this.zeitabrechnungsPosition.Innen, !this.zeitabrechnungsPosition.Innen, this.zeitabrechnungsPosition.Ident);
		}
	}
}
