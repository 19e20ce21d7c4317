/*
 * Tree node for one billing module: rename and delete act on the wrapped IRechnungsmodul, and
 * export hands the module's Id to AbrechnungsmodulManager. Unlike LeistungsverzeichnisItem, it
 * offers no import.
 */
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Artikelstamm.Models;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Artikelstamm.Data
{
    public class ModulItem : ModulTreeItem, IRename, IDelete, IExport
    {
        private readonly AbrechnungsmodulManager manager;
        private readonly IRechnungsmodul modul;

        public ModulItem(IRechnungsmodul modul, AbrechnungsmodulManager manager) : base(modul)
        {
            this.manager = manager;
            this.modul = modul;
        }

        public void Rename(string newName)
        {
            Content.Rename(newName);
        }

        public void Delete()
        {
            Content.Delete();
        }

        public void Export()
        {
            manager.Export(modul.Id);
        }
    }
}
