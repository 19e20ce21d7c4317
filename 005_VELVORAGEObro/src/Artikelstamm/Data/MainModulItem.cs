/*
 * Top-level tree node for billing modules, whose Import opens the AbrechnungsmodulManager import
 * dialog. The other properties only hold values, and Id mirrors Name.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Artikelstamm.Models;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Artikelstamm.Data
{
    public class MainModulItem : ITreeItem, IImport
    {
        private readonly AbrechnungsmodulManager manager;

        public MainModulItem(string name, AbrechnungsmodulManager manager)
        {
            Name = name;
            this.manager = manager;
        }

        /// <summary>
        /// Delegates fully to the manager; this node wraps no module of its own.
        /// </summary>
        public void Import()
        {
            manager.ShowImportDialog();
        }

        public string Name { get; set; }
        public bool Ausblenden { get; set; }
        public int? Buchungstyp { get; set; }
        public int? Konto { get; set; }
        public int? Abschlagskonto { get; set; }
        public string Kurzname { get; set; }
        public int ArtikelAnzahl { get; private set; }

        public object Tag { get; private set; }
        public string Id
        {
            get { return Name; }
        }
    }
}
