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

        Recipients Recipients { get; }

        string SenderEmailAddress { get; }

        string SenderEmailType { get; }

        string ReceivedByName { get; }

        System.DateTime ReceivedTime { get; }

        System.DateTime SentOn { get; }

        System.DateTime LastModificationTime { get; }

        MailItem Reply();

        /// <summary>
        /// Type must be passed here, and so must Modal in Display below. In Outlook's interop both
        /// parameters are optional.
        /// </summary>
        void SaveAs(string Path, object Type);

        void Display(object Modal);

        void Send();
    }
}
