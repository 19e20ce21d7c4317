// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; the folders below a folder or a store.
namespace Microsoft.Office.Interop.Outlook
{
    public interface Folders : System.Collections.IEnumerable
    {
    }
}
