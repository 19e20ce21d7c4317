/*
 * Builds settings-detail file names of the form name$identifier$detailName.xml and splits such
 * names back into their three parts.
 */
namespace VELVORA.GEObüro.Benutzereinstellungen
{
    using VELVORA.Core.IO;

    internal class BenutzereinstellungenDetailFileName
    {
        public static (string, string, string) Parse(string fileName)
        {
            // The third part keeps the ".xml" extension; names with fewer than two '$' make the
            // indexing throw.
            string[] split = fileName.Split('$');
            return (split[0], split[1], split[2]);
        }

        public static string GetFileName(string name, string identitfier, string detailName)
        {
            return FileManager.GetValidFileNameFrom(name + "$" + identitfier + "$" + detailName + ".xml", "_");
        }
    }
}
