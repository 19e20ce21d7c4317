// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; a mail.
namespace Microsoft.Office.Interop.Outlook
{
    public interface MailItem
    {
        string To { get; set; }

        string CC { get; set; }

        string BCC { get; set; }

        string Subject { get; set; }

        string Body { get; set; }

        string HTMLBody { get; set; }

        Attachments Attachments { get; }

        void Display(object Modal);

        void Send();
    }
}
