/*
 * Base for export file locations. It holds the encoding and the target file name, which the
 * constructor takes from the virtual GetFileName (null here). GetFibupfad picks the temp directory
 * for previews or the Fibu path otherwise, and creates it. Clear deletes the file and then the
 * folder if that left it empty.
 */
using System.IO;
using System.Text;
using VELVORA.GEObüro.Contracts.Buchungen;

namespace VELVORA.GEObüro.IO.Buchungen
{
    public class DefaultExportInfo : IExportInfo
    {
        protected readonly bool deleteExistingDestFile;
        protected readonly IBuchungsExport export;

        public Encoding Encoding { get; private set; }

        public string FileName { get; set; }

        protected DefaultExportInfo(IBuchungsExport export, Encoding encoding, bool deleteExistingDestFile)
        {
            this.deleteExistingDestFile = deleteExistingDestFile;
            this.export = export;
            Encoding = encoding;
            // This virtual call runs the subclass override before any subclass constructor body,
            // so overrides may only rely on fields assigned above.
            FileName = GetFileName();
        }

        protected string GetFibupfad()
        {
            // The delete flag also selects the directory: previews go to TempVerzeichnis and
            // normal exports to FibuPfad.
            string path = deleteExistingDestFile ? export.Parameter.TempVerzeichnis : export.Parameter.FibuPfad;

            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        public virtual string GetFileName()
        {
            return null;
        }

        public virtual void Open()
        {
        }

        public void Clear()
        {
            var dir = Path.GetDirectoryName(FileName);
            // Nothing happens when the folder is already gone.
            if (!Directory.Exists(dir))
                return;

            if (File.Exists(FileName))
            {
                File.Delete(FileName);
            }

            // Ordner löschen, wenn er damit leer ist
            if (IsDirectoryEmpty(dir))
            {
                Directory.Delete(dir);
            }
        }

        private bool IsDirectoryEmpty(string path)
        {
            var dirInfo = new DirectoryInfo(path);

            var files = dirInfo.GetFiles();
            var directories = dirInfo.GetDirectories();

            // A folder counts as empty only with no files and no subfolders.
            return files.Length + directories.Length < 1;
        }
    }
}
