/*
 * Sends files as e-mail attachments. It uses Outlook when MailSender reports Outlook as the
 * default, otherwise Simple MAPI, and takes the send pause and signature from the GEObüro
 * settings.
 */
using System.Collections.Generic;
using System.Drawing;
using VELVORA.Ressource;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Forms.Mail;

namespace VELVORA.GEObüro.Forms.Behaviors
{
    public class DateiPerEmailSenden
    {
        private readonly IGEObüroEinstellungen geobüroEinstellungen;

        public static Bitmap Icon => Icons16.als_Email_senden_16x16;

        public static string Text => "Als E-Mail Anhang versenden";

        public DateiPerEmailSenden(IGEObüroEinstellungen geobüroEinstellungen)
        {
            this.geobüroEinstellungen = geobüroEinstellungen;
        }

        public void Send(string[] filePaths)
        {
            var mailSender = MailSender.IsOutlookStandard ? new MailSender(MailSenderType.Outlook) : new MailSender(MailSenderType.SimpleMAPI);
            // The send pause is set only on the Outlook sender.
            if (MailSender.IsOutlookStandard)
            {
                mailSender.MailVersandPause = geobüroEinstellungen.EmailVersandPause;
            }

            var attachments = new List<MailSenderAttachment>();
            foreach (var filePath in filePaths)
            {
                var attachment = new MailSenderAttachment(filePath, false);
                attachments.Add(attachment);
            }
            // An empty path array builds no attachments, and nothing is sent.
            if (attachments.Count > 0)
            {
                // Passes three empty strings before the attachment list, together with the
                // configured Outlook signature.
                mailSender.Send(string.Empty, string.Empty, string.Empty, attachments, true, null, null, geobüroEinstellungen.OutlookSignatureForMails);
            }
        }
    }
}
