/*
 * Exports a dashboard to a file path or shows a print preview.
 */
namespace VELVORA.GEObüro.ManagementCockpit.IO
{
    public interface IDashboardPrinting
    {
        void Export(string filePath);

        void Preview();
    }
}
