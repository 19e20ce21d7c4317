/*
 * Takes a snapshot of one file from FileInfo when it is built: its full path, folder, name,
 * extension, creation and write times, and its size as text. It then tries to get an icon for the
 * file's extension. To do that, it writes an empty file named "Icon" plus the extension into the
 * given temp folder and passes that path to the icon library. The icon therefore depends only on
 * the extension, not on the real file's content.
 */
using System.IO;
using static VELVORA.GEObüro.TechnischeDatenExplorer.Dal.FileExtensionIconLibrary;
using System.Drawing;
using VELVORA.GEObüro.TechnischeDatenExplorer.Dal;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.Data;
using VELVORA.Core;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.GEObüro.Data.Models
{
    public class DateiInfo : IDateiInfo
    {
        public string Pfad { get; }

        public string Ordnerpfad { get; }

        public Image ExtensionIcon { get; private set; }

        public string DateiName { get; }

        public System.DateTime Erstelldatum { get; }

        public System.DateTime Änderungsdatum { get; }

        public string DateiEndung { get; }

        public string Größe { get; }

        public DateiInfo(string path, FileExtensionIconLibrary fileIconLibrary, string tempPath)
        {
            var file = new FileInfo(path);
            Pfad = file.FullName;
            Ordnerpfad = file.DirectoryName;
            DateiName = file.Name;
            DateiEndung = file.Extension;
            Erstelldatum = file.CreationTime;
            Änderungsdatum = file.LastWriteTime;
            // Size is kept as display text that ByteUnit builds from the byte count, not as a
            // number.
            Größe = ByteUnit.ToString(file.Length);
            LoadIconFromLocalTempPath(fileIconLibrary, tempPath);
        }

        private void LoadIconFromLocalTempPath(FileExtensionIconLibrary fileIconLibrary, string tempPath)
        {
            // Files with no extension, or whose extension is only a dot, get no icon, and
            // ExtensionIcon stays null.
            if (string.IsNullOrEmpty(DateiEndung))
                return;

            if (DateiEndung == ".")
                return;

            // Any exception from writing the temp file or from the library lookup is swallowed,
            // and ExtensionIcon stays null.
            try
            {
                // All files with the same extension share one temp file; for example, every ".pdf"
                // file writes and overwrites "Icon.pdf" with empty content.
                var tempFile = Path.Combine(tempPath, "Icon" + DateiEndung);
                File.WriteAllText(tempFile, "");
                ExtensionIcon = fileIconLibrary.GetIcon(tempFile);
            }
            catch { }
        }
    }
}
