// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; the kinds of recipient of a mail.
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlMailRecipientType
    {
        olTo,
        olCC,
        olBCC
    }
}
