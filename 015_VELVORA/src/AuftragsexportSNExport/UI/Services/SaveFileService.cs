using System.Windows.Forms;

namespace VELVORA.AuftragsexportSNExport.UI.Services
{
    /// <summary>
    /// Asks the user where to save an order's export file.
    /// </summary>
    public class SaveFileService
    {
        /// <summary>
        /// The chosen path, or null when the user cancels the dialog.
        /// </summary>
        public string GetSaveFilePaths(string initialDirectory, string initialFileName, int auftragId)
        {
            using (var dialog = new SaveFileDialog
                   {
                       Title = $"Auftrag {auftragId} als XML-Datei exportieren",
                       InitialDirectory = initialDirectory,
                       FileName = initialFileName,
                       Filter = "XML-Dateien (*.xml)|*.xml",
                       DefaultExt = "xml",
                       OverwritePrompt = true
                   })
            {
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }
}
