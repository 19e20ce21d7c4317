/*
 * Sends mail either through a Simple MAPI session or by driving Outlook through COM interop. The
 * route is chosen when a MailSender is constructed. Send calls SendIntern, which calls SendMapi or
 * SendOutlook. For an HTML file sent as content, HtmlMailCidImageCreator rewrites the image
 * sources to cid: references and renames the image files, so Outlook can attach them as inline
 * images. The MAPI session is static and shared by all senders. It is opened by the first
 * SimpleMAPI sender and closed by ShutDown.
 */
using DevExpress.XtraRichEdit.Model;
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using VELVORA.GEObüro.Forms;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls.Rtf;
using DevExpress.XtraRichEdit.Internal;
using VELVORA.Core.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace VELVORA.GEObüro.Forms.Mail
{
    /// <summary>
    /// The map from each original src value to its cid name is a static field, so that the static
    /// match evaluator can fill it while regex.Replace runs.
    /// </summary>
    internal class HtmlMailCidImageCreator
    {
        private static Dictionary<string, string> srcValueToCidName;

        public static MailData CreateHtmlMail(string htmlDocumentPath)
        {
            // Matches tags that start with imagedata or img and captures a double-quoted src
            // value. For example, in <img width=5 src="a_files/image001.png"> the capture is
            // a_files/image001.png.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"(?:imagedata|img)[^>]+src=""([^""]+)""");

            // Encoding.Default reads the file in the system's default code page. The rewritten
            // text is later used as the HTML body.
            var s = File.ReadAllText(htmlDocumentPath, Encoding.Default);
            // A fresh map for each call means a mail lists only the images of its own document.
            srcValueToCidName = new Dictionary<string, string>();
            s = regex.Replace(s, ImageSourceMatchEvaluator);

            var mailData = new MailData(s);

            var directory = Path.GetDirectoryName(htmlDocumentPath);
            // Each distinct source file is moved next to the HTML file under its cid name. For
            // example, a_files/image001.png becomes <directory>/image001.png@<guid>. Relative
            // sources are resolved against the HTML file's directory.
            foreach (string oldSrcValue in srcValueToCidName.Keys)
            {
                var displayName = srcValueToCidName[oldSrcValue];
                var newFilePath = Path.Combine(directory, displayName);
                var oldFilePath = Path.Combine(directory, oldSrcValue);

                // If a file with the new name already exists, it is used as it is and no move
                // happens.
                if (!File.Exists(newFilePath))
                {
                    File.Move(oldFilePath, newFilePath);
                }

                // The display name is the cid name itself. SendOutlook also sets it as the
                // attachment's content id, which is how the body's cid: references find the image.
                mailData.DisplayNameToFilePath.Add(displayName, newFilePath);
            }

            return mailData;
        }

        private static string ImageSourceMatchEvaluator(System.Text.RegularExpressions.Match m)
        {
            var oldSrcValue = m.Groups[1].Value;
            // A src value that occurs more than once reuses the name created for it the first
            // time, so every reference points to the same attachment.
            if (!srcValueToCidName.TryGetValue(oldSrcValue, out var newSrcValue))
            {
                // For example, "pics/logo.png" becomes "logo.png@" followed by a new GUID, so two
                // images that share a file name still get different names.
                newSrcValue = $"{Path.GetFileName(oldSrcValue)}@{Guid.NewGuid()}";
                srcValueToCidName.Add(oldSrcValue, newSrcValue);
            }

            // The replacement is made only inside the matched tag text, so the tag's other
            // attributes stay as they are.
            return m.Groups[0].Value.Replace(oldSrcValue, "cid:" + newSrcValue);
        }

        /// <summary>
        /// Holds the result of CreateHtmlMail: the rewritten HTML body and a map from each cid name
        /// to the path of its renamed image file.
        /// </summary>
        public class MailData
        {
            public Dictionary<string, string> DisplayNameToFilePath { get; private set; }

            public string HTMLBody { get; private set; }

            public MailData(string htmlBody)
            {
                DisplayNameToFilePath = new Dictionary<string, string>();
                this.HTMLBody = htmlBody;

            }
        }
    }


    public class MailSender
    {
        /// <summary>
        /// The number of seconds SendOutlook waits for Outlook to report the mail as sent. The
        /// default is 10.
        /// </summary>
        public int MailVersandPause { get; set; }
        /// <summary>
        /// Set by outApp_ItemSend and polled by the wait loop in SendOutlook. It is reset before
        /// every direct send.
        /// </summary>
        bool sent = false;
        private MailSenderType Type;
        /// <summary>
        /// Static, so all SimpleMAPI senders share one session. The first such sender creates the
        /// session and logs on; it then stays open until ShutDown.
        /// </summary>
        public static IMapi mapi;

        public MailSender(MailSenderType type)
        {
            Type = type;
            MailVersandPause = 10;
            if (type == MailSenderType.SimpleMAPI)
            {
                if (mapi == null)
                {
                    mapi = new Win32Mapi.Mapi();
                    mapi.Logon(new IntPtr(0));
                }
            }
            else if (type == MailSenderType.Outlook)
            {
                // The Outlook requirements are checked only here. If one fails, constructing the
                // sender throws with a German message, before Send is ever called.
                if (!IsOutlookInstalled)
                    throw new Exception("Outlook ist nicht installiert");

                if (!IsOutlookStandard)
                    throw new Exception("Outlook ist nicht das Standard-Mailprogramm");

            }
        }

        /// <summary>
        /// Logs off and clears the field, so the next SimpleMAPI sender creates and logs on to a
        /// new session.
        /// </summary>
        public static void ShutDown()
        {
            if (mapi != null)
                mapi.Logoff();
            mapi = null;
        }

        /// <summary>
        /// Returns true when the mail was handed on. Any exception is caught and shown to the user
        /// as an error, and the method then returns false, so callers never receive the exception.
        /// For COMException the message adds German advice about the MAPI client and repairing
        /// Office.
        /// </summary>
        public bool Send(string recipient, string subject, string message, IEnumerable<MailSenderAttachment> attachments, bool editAfterwards, string ccRecipient = null, string bccRecipient = null, bool outlookSignatureForMails = false)
        {
            try
            {
                return SendIntern(recipient, subject, message, attachments, ref editAfterwards, ccRecipient, bccRecipient, outlookSignatureForMails);
            }
            catch (Exception exc)
            {
                var hinweis = string.Empty;
                if (exc is COMException)
                {
                    hinweis =
                        "\r\nBitte prüfen Sie, ob Sie ein MAPI fähigen EMail-Client verwenden und ob dieser als Standard eingestellt wurde." +
                        "\r\nIst Ihr EMail Client Outlook, dann führen Sie bitte eine Reparatur Ihres Microsoft Office durch oder bitten Sie Ihren Systemadministrator eine Office-Reparatur durchzuführen." +
                        "\r\nEine Anleitung für eine Office-Reparatur finden Sie auch hier: https://support.office.com/de-de/article/reparieren-einer-office-anwendung-7821d4b6-7c1d-4205-aa0e-a6b40c5bb88b";
                }


                CoreFactory.CreateUserCommunicator().Error("EMail senden", "Beim Senden der EMail ist ein Fehler aufgetreten." + hinweis, exc);
            }
            return false;
        }

        private bool SendIntern(string recipient, string subject, string message, IEnumerable<MailSenderAttachment> attachments, ref bool editAfterwards, string ccRecipient, string bccRecipient, bool outlookSignatureForMails)
        {
            // Every type other than Outlook goes through the static mapi session.
            return Type == MailSenderType.Outlook
                ? SendOutlook(recipient, subject, message, attachments, editAfterwards, ccRecipient, bccRecipient, outlookSignatureForMails)
                : SendMapi(recipient, subject, message, attachments, editAfterwards, ccRecipient, bccRecipient);
        }

        /// <summary>
        /// Hands the mail to the default mail program; each attachment goes as a file, and several
        /// recipients are separated by semicolons.
        /// </summary>
        private bool SendMapi(string recipient, string subject, string message, IEnumerable<MailSenderAttachment> attachments, bool editAfterwards, string ccRecipient, string bccRecipient)
        {
            // The session is static and reused for every mail, so it is reset before this mail's
            // recipients and attachments are added.
            mapi.Reset();
            AddMapiRecipients(recipient, MapiRecipientType.To);
            AddMapiRecipients(ccRecipient, MapiRecipientType.Cc);
            AddMapiRecipients(bccRecipient, MapiRecipientType.Bcc);
            foreach (var attachment in attachments)
            {
                mapi.Attach(attachment.File);
            }
            return mapi.Send(subject, message, editAfterwards);
        }

        private void AddMapiRecipients(string recipients, MapiRecipientType type)
        {
            foreach (var recipient in (recipients ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                mapi.AddRecip(recipient.Trim(), null, type);
            }
        }

        /// <summary>
        /// Builds the mail in Outlook. An attachment sent as content becomes the body: an HTML file
        /// with its images inline, an RTF file as plain text; other files are attached. Shown for
        /// editing, the mail counts as handed on; sent at once, it counts once Outlook reports it
        /// sent, waiting at most MailVersandPause seconds.
        /// </summary>
        private bool SendOutlook(string recipient, string subject, string message, IEnumerable<MailSenderAttachment> attachments, bool editAfterwards, string ccRecipient, string bccRecipient, bool outlookSignatureForMails)
        {
            var outApp = new Outlook.Application();
            var mail = (Outlook.MailItem)outApp.CreateItem(Outlook.OlItemType.olMailItem);
            if (outlookSignatureForMails)
            {
                // Outlook writes the user's signature into the body of a mail it shows.
                mail.Display(false);
            }
            mail.To = recipient;
            mail.CC = ccRecipient;
            mail.BCC = bccRecipient;
            mail.Subject = subject;
            if (!string.IsNullOrEmpty(message))
            {
                // The message is placed in front of the existing body, which already holds the
                // signature if the mail was displayed above.
                mail.Body = message + mail.Body;
            }

            foreach (var attachment in attachments)
            {
                // FileExtension has no leading dot, and lowering the case lets "HTML" or "Rtf"
                // match as well.
                var extension = attachment.FileExtension.ToLower();
                // Several content attachments overwrite each other, so the last one decides the
                // body.
                if (attachment.AsContent && (extension == "htm" || extension == "html"))
                {
                    var mailData = HtmlMailCidImageCreator.CreateHtmlMail(attachment.File);
                    mail.HTMLBody = mailData.HTMLBody;
                    foreach (var image in mailData.DisplayNameToFilePath)
                    {
                        // PR_ATTACH_CONTENT_ID: the name that the body's cid: sources refer to
                        mail.Attachments.Add(image.Value, DisplayName: image.Key).PropertyAccessor.SetProperty("http://schemas.microsoft.com/mapi/proptag/0x3712001F", image.Key);
                    }
                }
                else if (attachment.AsContent && extension == "rtf")
                {
                    // Replaces the whole plain body, including the message and any signature
                    // placed in it above.
                    mail.Body = RtfToPlaintext(File.ReadAllText(attachment.File, Encoding.Default));
                }
                else
                {
                    mail.Attachments.Add(attachment.File);
                }
            }

            // A displayed mail returns true at once, whether or not the user actually sends it
            // afterwards.
            if (editAfterwards)
            {
                mail.Display(false);
                return true;
            }

            sent = false;
            outApp.ItemSend += outApp_ItemSend;
            mail.Send();
            var ende = DateTime.Now.AddSeconds(MailVersandPause);
            // Polls every 100 ms and pumps pending messages with DoEvents while waiting, so the
            // ItemSend event can run. With the default of 10 seconds this gives at most about 100
            // rounds.
            while (!sent && DateTime.Now < ende)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(100);
            }
            // The handler is removed again, so this Outlook application object keeps no reference
            // to the sender.
            outApp.ItemSend -= outApp_ItemSend;
            return sent;
        }

        /// <summary>
        /// Cancel is left unchanged, so Outlook goes ahead with the send; the handler only records
        /// that it happened.
        /// </summary>
        private void outApp_ItemSend(object Item, ref bool Cancel)
        {
            sent = true;
        }

        #region Instanz unabhängig

        public static bool IsOutlookStandard
        {
            get
            {
                // Reads the default value of the mailto open command. The test is a case-sensitive
                // substring check for OUTLOOK.EXE in that command line.
                string command = Registry.GetValue(@"HKEY_CLASSES_ROOT\mailto\shell\open\command", string.Empty, string.Empty).ToString();
                return command.Contains("OUTLOOK.EXE");
            }
        }

        public static bool IsOutlookInstalled
        {
            get
            {
                // A ProgID that resolves to a type means the Outlook COM class is registered on
                // this machine.
                return System.Type.GetTypeFromProgID("Outlook.Application") != null;
            }
        }

        /// <summary>
        /// Loads the RTF into a DevExpress document model and exports that model as plain text. The
        /// model is disposed in the finally block even if the conversion throws.
        /// </summary>
        private string RtfToPlaintext(string rtf)
        {
            string result = string.Empty;
            DocumentModel model = new DocumentModel(RichEditDocumentFormatsDependecies.CreateDocumentFormatsDependecies());
            try
            {
                var toRichTextConverter = new StringEditValueToDocumentModelConverter(DevExpress.XtraRichEdit.DocumentFormat.Rtf, Encoding.Default);
                var toEditValueTextConverter = new DocumentModelToStringConverter(DevExpress.XtraRichEdit.DocumentFormat.PlainText, Encoding.Default);
                toRichTextConverter.ConvertToDocumentModel(model, rtf);
                result = toEditValueTextConverter.ConvertToEditValue(model) as string;
            }
            finally
            {
                model.Dispose();
            }
            return result;
        }

        #endregion
    }

    public class MailSenderAttachment
    {
        public string File { get; private set; }

        /// <summary>
        /// Computed on the first access and then cached; an empty field means "not computed yet".
        /// For example, "C:\x\Brief.HTML" gives "HTML" once the dot is removed.
        /// </summary>
        public string FileExtension
        {
            get
            {
                if (fileExtension == string.Empty)
                {
                    fileExtension = Path.GetExtension(File).Remove(0, 1);
                }
                return fileExtension;
            }
        }

        private string fileExtension = string.Empty;

        public bool AsContent { get; private set; }

        public MailSenderAttachment(string file, bool asContent)
        {
            File = file;
            AsContent = asContent;
        }
    }
}
