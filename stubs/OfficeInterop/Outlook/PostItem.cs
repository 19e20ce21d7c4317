// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; a post in a folder.
namespace Microsoft.Office.Interop.Outlook
{
    public interface PostItem
    {
        string Subject { get; }

        string SenderEmailAddress { get; }

        System.DateTime ReceivedTime { get; }

        void SaveAs(string Path, object Type);
    }
}
