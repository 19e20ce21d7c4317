/*
 * Top-level tree node for Leistungsverzeichnisse: Add passes the new name to
 * RechnungsmoduleRepository, and Id returns Name.
 */
using VELVORA.GEObüro.Artikelstamm.Models;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Artikelstamm.Data
{
    public class MainLeistungsverzeichnisItem : ITreeItem, IAdd
    {
        private readonly RechnungsmoduleRepository rechnungsmodul;
        private readonly LeistungsverzeichnisManager manager;

        public MainLeistungsverzeichnisItem(string name, RechnungsmoduleRepository rechnungsmodul, LeistungsverzeichnisManager manager)
        {
            Name = name;
            this.manager = manager;
            this.rechnungsmodul = rechnungsmodul;
        }

        public void Add(string name)
        {
            rechnungsmodul.Add(name);
        }

        public string Name { get; set; }
        public bool Ausblenden { get; set; }
        public int? Buchungstyp { get; set; }
        public int? Konto { get; set; }
        public int? Abschlagskonto { get; set; }
        public int ArtikelAnzahl { get; private set; }
        public string Kurzname { get; set; }

        /// <summary>
        /// Settable only inside the class and never set here, so Tag stays null and ArtikelAnzahl
        /// stays 0.
        /// </summary>
        public object Tag { get; private set; }
        public string Id
        {
            get { return Name; }
        }
    }
}
