/*
 * Tree node for one Leistungsverzeichnis module. Rename and delete act on the wrapped
 * IRechnungsmodul, while export and import ask the user for a file and pass it, with the module,
 * to LeistungsverzeichnisManager.
 */
using VELVORA.Core.Contracts;
using VELVORA.GEObüro.Artikelstamm.Models;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Artikelstamm.Data
{
    public class LeistungsverzeichnisItem : ModulTreeItem, IRename, IDelete, IExport, IImport
    {

        private readonly LeistungsverzeichnisManager manager;
        private readonly IRechnungsmodul modul;
        private readonly IUserCommunicator communicator;
        public LeistungsverzeichnisItem(IRechnungsmodul modul, LeistungsverzeichnisManager manager, IUserCommunicator communicator) : base (modul)
        {
            this.manager = manager;
            this.modul = modul;
            this.communicator = communicator;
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
            // Proposes "<module name>.xml" with an XML filter; an empty or null path, as from a
            // cancelled dialog, skips the export.
            string outputFilePath = communicator.AskForSaveFile(string.Format("{0}.xml", modul.Name), "(*.xml)|*.xml");
            if (!string.IsNullOrEmpty(outputFilePath))
                manager.Export(modul, outputFilePath);
        }

        public void Import()
        {
            // Imported rows are added to this module; an empty or null path skips the import.
            string xmlFilePath = communicator.AskForOpenFile();
            if (!string.IsNullOrEmpty(xmlFilePath))
                manager.Import(xmlFilePath, modul);
        }
    }
}
