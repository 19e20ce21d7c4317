/*
 * Top-level tree node with no actions: it implements neither IAdd nor IImport nor IExport, its Id
 * mirrors Name, and the other properties only store what callers set, with Tag null and
 * ArtikelAnzahl 0.
 */
using VELVORA.GEObüro.Artikelstamm.Models;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Artikelstamm.Data
{
    public class MainStandardItem : ITreeItem
    {
        private readonly RechnungsmoduleRepository rechnungsmodule;

        public MainStandardItem(string name, RechnungsmoduleRepository rechnungsmodule)
        {
            Name = name;
            this.rechnungsmodule = rechnungsmodule;
        }

        public string Name { get; set; }
        public bool Ausblenden { get; set; }
        public int? Buchungstyp { get; set; }
        public int? Konto { get; set; }
        public int? Abschlagskonto { get; set; }
        public int ArtikelAnzahl { get; private set; }
        public string Kurzname { get; set; }

        public object Tag { get; private set; }
        public string Id
        {
            get { return Name; }
        }
    }
}
