// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; a user of an Exchange server.
namespace Microsoft.Office.Interop.Outlook
{
    public interface ExchangeUser
    {
        string PrimarySmtpAddress { get; }
    }
}
