namespace VELVORA.GEObüro.Forms.Mail
{
    /// <summary>
    /// How MailSender hands a mail on: to the default mail program (Simple MAPI) or to Outlook.
    /// </summary>
    public enum MailSenderType
    {
        SimpleMAPI,
        Outlook
    }
}
