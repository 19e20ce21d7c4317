// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; a file attached to a mail.
namespace Microsoft.Office.Interop.Outlook
{
    public interface Attachment
    {
        PropertyAccessor PropertyAccessor { get; }
    }
}
