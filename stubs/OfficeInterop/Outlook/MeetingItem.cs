// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; a meeting request.
namespace Microsoft.Office.Interop.Outlook
{
    public interface MeetingItem
    {
        string Subject { get; }

        string SenderEmailAddress { get; }

        System.DateTime ReceivedTime { get; }

        Attachments Attachments { get; }

        void SaveAs(string Path, object Type);
    }
}
