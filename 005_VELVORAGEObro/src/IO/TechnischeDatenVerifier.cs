using System;
using System.IO;
using System.Linq;
using VELVORA.GEObüro.IO.ERechnungen;

namespace VELVORA.GEObüro.IO
{
    /// <summary>
    /// Decides whether a folder of an order's technical data is packed into its zip file: only
    /// when the folder (with its subfolders, as TechnischeDaten packs them) holds a file other
    /// than the zip file itself. An empty folder, or one with only the archive, is left alone.
    /// </summary>
    public class TechnischeDatenVerifier : ITechnischeDatenVerifier
    {
        public bool Verify(string compressingPath, string zipFileName, string zipFilePath)
        {
            if (!Directory.Exists(compressingPath))
                return false;

            string zip = Path.GetFullPath(zipFilePath);

            return Directory.EnumerateFiles(compressingPath, "*", SearchOption.AllDirectories)
                            .Any(datei => !string.Equals(Path.GetFullPath(datei), zip, StringComparison.OrdinalIgnoreCase));
        }
    }
}
