/*
 * Asks for a decision on an article conflict and returns an ArtikelKonfliktResult.
 */
namespace VELVORA.GEObüro.Artikelstamm.Konflikte
{
	public interface IArtikelKonfliktCommunicator
	{
		ArtikelKonfliktResult AskForDecision(Aktion konfliktType, string artikelName, string newArtikelName, string modulName);
	}
}
