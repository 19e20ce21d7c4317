// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; a recipient of a mail.
namespace Microsoft.Office.Interop.Outlook
{
    public interface Recipient
    {
        string Address { get; }

        int Type { get; }

        AddressEntry AddressEntry { get; }
    }
}
