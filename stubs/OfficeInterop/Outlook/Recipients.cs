// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; the recipients of a mail.
namespace Microsoft.Office.Interop.Outlook
{
    public interface Recipients : System.Collections.IEnumerable
    {
    }
}
