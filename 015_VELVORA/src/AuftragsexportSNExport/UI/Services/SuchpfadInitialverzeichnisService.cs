using System.IO;
using VELVORA.AuftragsexportSNExport.Config;

namespace VELVORA.AuftragsexportSNExport.UI.Services
{
    /// <summary>
    /// The folder that the setting SuchpfadInitialverzeichnis names for saving the export file.
    /// </summary>
    public class SuchpfadInitialverzeichnisService
    {
        private readonly Parameter parameter;

        public SuchpfadInitialverzeichnisService(Parameter parameter)
        {
            this.parameter = parameter;
        }

        /// <summary>
        /// Null when the setting is missing, blank or names no existing folder.
        /// </summary>
        public string GetInitialverzeichnis()
        {
            var verzeichnis = parameter.SuchpfadInitialverzeichnis;
            return !string.IsNullOrWhiteSpace(verzeichnis) && Directory.Exists(verzeichnis) ? verzeichnis : null;
        }
    }
}
