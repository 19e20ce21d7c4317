/*
 * Writes report content through a ReportWriter and returns a bool.
 */
namespace VELVORA.GEObüro.Reports
{
    public interface IReport
    {
        bool WriteReport(ReportWriter rp);
    }
}
