namespace VELVORA.GEObüro.Abrechnungsmodule.Standard
{
	/// <summary>
	/// Anzeige der Berechung im Nebenkosten IView
	/// </summary>
	public enum Nebenkostenart
	{
		/// <summary>
		/// Unterlagengebühren
		/// </summary>
		UnterlagenGebühren = 1,
		/// <summary>
		/// Übernahmegebühren
		/// </summary>
		ÜbernahmeGebühren = 2,
		/// <summary>
		/// Numbering starts at 1, so zero is not a valid kind.
		/// </summary>
		Tagegelder = 3,
		Fahrtkosten = 4,
		/// <summary>
		/// The last of the built-in kinds; the kinds above it are billed as regular additional
		/// costs.
		/// </summary>
		DIVERSE = Fahrtkosten,
		/// <summary>
		/// Costs entered with a free text, which the invoice line shows.
		/// </summary>
		Freitext = 5
	}
}
