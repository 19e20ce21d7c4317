// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; the items of a folder.
namespace Microsoft.Office.Interop.Outlook
{
    public interface Items : System.Collections.IEnumerable
    {
        int Count { get; }

        object Find(string Filter);

        object Add(object Type);
    }
}
