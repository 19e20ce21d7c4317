// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; an entry of an address book.
namespace Microsoft.Office.Interop.Outlook
{
    public interface AddressEntry
    {
        ExchangeUser GetExchangeUser();
    }
}
