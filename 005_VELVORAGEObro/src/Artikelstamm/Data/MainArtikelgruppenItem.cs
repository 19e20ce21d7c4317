/*
 * Top-level tree node for artikel groups, whose Id is its name and whose Add creates a group
 * through ArtikelgruppenRepository. The other properties only hold values, and Tag and
 * ArtikelAnzahl keep their defaults because the class never sets them.
 */
using VELVORA.GEObüro.Artikelstamm.Models;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Artikelstamm.Data
{
    public class MainArtikelgruppenItem : ITreeItem, IAdd
    {
        public bool Ausblenden { get; set; }
        public int? Buchungstyp { get; set; }
        public int? Konto { get; set; }
        public int? Abschlagskonto { get; set; }
        public int ArtikelAnzahl { get; private set; }

        public string Name { get; set; }
        public string Kurzname { get; set; }

        public object Tag { get; private set; }
        public string Id
        {
            get { return Name; }
        }

        private readonly ArtikelgruppenRepository artikelgruppen;

        public MainArtikelgruppenItem(string name, ArtikelgruppenRepository artikelgruppen)
        {
            Name = name;
            this.artikelgruppen = artikelgruppen;
        }

        public void Add(string name)
        {
            artikelgruppen.Add(name);
        }
    }
}
