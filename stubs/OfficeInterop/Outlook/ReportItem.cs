// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; a delivery report.
namespace Microsoft.Office.Interop.Outlook
{
    public interface ReportItem
    {
        string Subject { get; }

        System.DateTime CreationTime { get; }

        Attachments Attachments { get; }

        void SaveAs(string Path, object Type);
    }
}
