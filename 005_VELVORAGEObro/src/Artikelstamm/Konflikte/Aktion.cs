/*
 * Action kinds for article conflicts, with Move as 0 and Import as 1.
 */
namespace VELVORA.GEObüro.Artikelstamm.Konflikte
{
	public enum Aktion
	{
		Move = 0,
		Import = 1,
	}
}
