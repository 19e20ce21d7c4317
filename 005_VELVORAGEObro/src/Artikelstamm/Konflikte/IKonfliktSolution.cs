/*
 * Applies one chosen solution to a single given Konflikt.
 */
namespace VELVORA.GEObüro.Artikelstamm.Konflikte
{
	public interface IKonfliktSolution
	{
		void Process(Konflikt konflikt);
	}
}
