/*
 * Resolves a conflict by keeping one article. A new incoming article is copied onto the existing
 * conflicting Id and then deleted. Otherwise, references to the conflicting article are moved to
 * this one and the conflicting article is deleted.
 */
namespace VELVORA.GEObüro.Artikelstamm.Konflikte
{
    internal class ArtikelReplaceSolution : IKonfliktSolution
    {
        public void Process(Konflikt konflikt)
        {
            if (konflikt.Artikel.IsNew())
            {
                konflikt.Artikelstamm.CopyArtikelToId(konflikt.Artikel, konflikt.KonfliktArtikelId);
                konflikt.Artikel.Delete();
            }
            else
            {
                konflikt.Artikelstamm.UpdateArtikelstammForeignKeys(konflikt.KonfliktArtikelId, konflikt.Artikel.Id);
                konflikt.Artikelstamm.Delete(konflikt.KonfliktArtikelId);
            }
        }
    }
}
