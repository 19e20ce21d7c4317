/*
 * Conflict-handling choices numbered 0 to 4, with None as the last.
 */
namespace VELVORA.GEObüro.Artikelstamm.Konflikte
{
	public enum KonfliktVorgehen
	{
		Replace = 0,
		Skip = 1,
		KeepBoth = 2,
		Cancel = 3,
		None = 4,
	}
}
