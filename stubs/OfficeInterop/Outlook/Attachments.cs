// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; the attachments of a mail.
namespace Microsoft.Office.Interop.Outlook
{
    public interface Attachments
    {
        int Count { get; }

        Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null);
    }
}
