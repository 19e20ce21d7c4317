// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; the items selected in the explorer.
namespace Microsoft.Office.Interop.Outlook
{
    public interface Selection : System.Collections.IEnumerable
    {
    }
}
