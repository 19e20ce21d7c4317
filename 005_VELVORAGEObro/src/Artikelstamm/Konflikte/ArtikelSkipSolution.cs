/*
 * Deletes the incoming article only when the repository reports a duplicate of it; otherwise
 * leaves it alone.
 */
namespace VELVORA.GEObüro.Artikelstamm.Konflikte
{
    internal class ArtikelSkipSolution : IKonfliktSolution
    {
        public void Process(Konflikt konflikt)
        {
            if (konflikt.Artikelstamm.ExistsDuplicateArtikel(konflikt.Artikel))
            {
                konflikt.Artikel.Delete();
            }
        }
    }
}
