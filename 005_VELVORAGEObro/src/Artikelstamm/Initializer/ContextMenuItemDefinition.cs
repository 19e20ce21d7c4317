/*
 * Works out, once per tree item, which context-menu actions apply to it from the item's runtime
 * type. Deleting and exporting a ModulItem also need the license module's IsLizensiert flag. The
 * flags are fixed after construction, so a fresh instance is built for each item.
 */
using VELVORA.GEObüro.Artikelstamm.Data;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    public class ContextMenuItemDefinition
    {
        private readonly ILizenzModul koMaster;

        public bool CouldAdd { get; private set; }
        public bool CouldRename { get; private set; }
        public bool CouldDelete { get; private set; }
        public bool CouldImport { get; private set; }
        public bool CouldExport { get; private set; }

        public ContextMenuItemDefinition(ITreeItem item, ILizenzModul koMaster)
        {
            // Assigned before the flag computations because Deleteable and Exportable read it.
            this.koMaster = koMaster;
            CouldAdd = Addable(item);
            CouldRename = Renameable(item);
            CouldDelete = Deleteable(item);
            CouldImport = Importable(item);
            CouldExport = Exportable(item);
        }

        private bool Addable(ITreeItem item)
        {
            return item is MainLeistungsverzeichnisItem || item is MainArtikelgruppenItem;
        }

        private bool Renameable(ITreeItem item)
        {
            return item is LeistungsverzeichnisItem || item is ArtikelgruppeItem;
        }

        private bool Deleteable(ITreeItem item)
        {
            // A ModulItem is deletable only while licensed; LeistungsverzeichnisItem and
            // ArtikelgruppeItem are deletable regardless.
            return item is LeistungsverzeichnisItem || (item is ModulItem && koMaster.IsLizensiert) || item is ArtikelgruppeItem;
        }

        private bool Importable(ITreeItem item)
        {
            return item is MainModulItem || item is LeistungsverzeichnisItem;
        }

        private bool Exportable(ITreeItem item)
        {
            return item is LeistungsverzeichnisItem || (item is ModulItem && koMaster.IsLizensiert);
        }
    }
}
