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
		Fahrtkosten = 4
	}
}
