/*
 * Renames the incoming article to the suggested Kurzname; the manager's loop then writes the row
 * again.
 */
namespace VELVORA.GEObüro.Artikelstamm.Konflikte
{
    internal class NeuerArtikelKurznameSolution : IKonfliktSolution
    {
        public void Process(Konflikt konflikt)
        {
            konflikt.Artikel.Kurzname = konflikt.NewKurzName;
        }
    }
}
