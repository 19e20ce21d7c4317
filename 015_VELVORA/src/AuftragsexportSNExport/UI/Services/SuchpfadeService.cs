using System;
using System.IO;

namespace VELVORA.AuftragsexportSNExport.UI.Services
{
    /// <summary>
    /// Chooses the folder in which the save dialog for an order's export file opens.
    /// </summary>
    public class SuchpfadeService
    {
        private readonly SuchpfadInitialverzeichnisService initialverzeichnisService;

        public SuchpfadeService(SuchpfadInitialverzeichnisService initialverzeichnisService)
        {
            this.initialverzeichnisService = initialverzeichnisService;
        }

        /// <summary>
        /// The configured folder, else the user's documents folder.
        /// </summary>
        public string GetInitialDirectory(int auftragId)
        {
            return initialverzeichnisService.GetInitialverzeichnis()
                   ?? Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }
    }
}
