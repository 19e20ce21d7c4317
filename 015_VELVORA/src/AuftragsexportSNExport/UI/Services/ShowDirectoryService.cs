using VELVORA.Core.IO;

namespace VELVORA.AuftragsexportSNExport.UI.Services
{
    /// <summary>
    /// Opens the folder of a written file in the Explorer, with the file selected.
    /// </summary>
    public class ShowDirectoryService
    {
        public void ShowDirectory(string filePath)
        {
            new WindowsExplorer().OpenPathAndSelectFile(filePath);
        }
    }
}
