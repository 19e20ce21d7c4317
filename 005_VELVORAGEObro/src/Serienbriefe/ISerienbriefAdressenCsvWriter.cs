/*
 * Writes mail-merge addresses as CSV to the given path.
 */
namespace VELVORA.GEObüro.Serienbriefe
{
    public interface ISerienbriefAdressenCsvWriter
    {
        void WriteTo(string path);
    }
}
