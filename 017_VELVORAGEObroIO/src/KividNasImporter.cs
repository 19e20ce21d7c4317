/*
 * Reports whether the import executable exists at RelativePath below the application's base
 * directory.
 */
using System.IO;

namespace VELVORA.GEObüro.IO
{
    public class KividNasImporter
    {
        public static string RelativePath
        {
            get
            {
                return "ADR2GEObüro\\ADR2GEObuero.exe";
            }
        }

        public static bool Exist()
        {
            return File.Exists(Path.Combine( System.AppDomain.CurrentDomain.BaseDirectory, RelativePath ));
        }
    }
}
