namespace VELVORA.GEObüro.IO
{
    /// <summary>
    /// The mail server behind Outlook; MDaemon and Kerio give the recipient or sender of handed-over
    /// mails differently, Exchange names the receiving mailbox.
    /// </summary>
    public enum MailServerType
    {
        Default,
        Exchange,
        Kerio,
        Mdaemon
    }
}
