/*
 * Holds the version, revision, download and description URLs, name and info text of one release.
 */
namespace VELVORA.GEObüro.Data
{
    public class ReleaseInfo
    {
        public string Version { get; set; }

        public string Revision { get; set; }

        public string DownloadURL { get; set; }

        public string BeschreibungURL { get; set; }

        public string Name { get; set; }

        public string Infotext { get; set; }
    }
}
