namespace VELVORA.Terminkalender.Contracts
{
	/// <summary>
	/// How a team's colour shows in an appointment: as its background, replacing the colour of the
	/// appointment type, or as a bar at its right edge.
	/// </summary>
	public enum Truppfarbe
	{
		Hintergrundfarbe,
		Balken,
	}
}
