using Windows.Storage;

namespace VELVORA.GEObüro.Contracts.Dokumente
{
    /// <summary>
    /// Opens the Windows share dialog for files.
    /// </summary>
    public interface IDokumentenShareManager
    {
        void ShowShareUI(string[] filePaths);
        void ShowShareUI(StorageFile[] shareFiles);
    }
}
