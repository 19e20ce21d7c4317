// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; the window that shows a folder.
namespace Microsoft.Office.Interop.Outlook
{
    public interface Explorer
    {
        string Caption { get; }

        Selection Selection { get; }
    }
}
