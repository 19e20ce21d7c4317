/*
 * Finds the license terms PDF in the license manager's license file directory, fixing the path
 * once at construction, and can check whether it exists or open it.
 */
using System.Diagnostics;
using System.IO;
using VELVORA.GEObüro.Contracts.IO;

namespace VELVORA.GEObüro.IO
{
    public class Lizenzbestimmungen
    {
        private string filePath;

        public const string LizenzbestimmungenPdf = "Lizenzbestimmungen.pdf";

        public Lizenzbestimmungen( ILizenzManager lizenzManager )
        {
            filePath = GetLizenzbestimmungenPdfPath(lizenzManager);
        }

        private string GetLizenzbestimmungenPdfPath( ILizenzManager lizenzManager )
        {
            return Path.Combine(lizenzManager.LizenzDateiDirectory, LizenzbestimmungenPdf);
        }

        public bool Exist()
        {
            return File.Exists(filePath);
        }

        public void Open()
        {
            // Does not check Exist itself, so a missing file shows up as an exception from
            // Process.Start.
            Process.Start(filePath);
        }
    }
}
