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

namespace VELVORA.GEObüro.Forms.Mail
{
    /// <summary>
    /// Rewrites image sources in an HTML file to cid: references and renames the image files to
    /// match, so they can be sent as inline attachments.
    /// </summary>
    internal class HtmlMailCidImageCreator
    {
        /// <summary>
        /// Reset on every CreateHtmlMail call and filled by the match evaluator during Replace.
        /// </summary>
        private static Dictionary<string, string> srcValueToCidName;

        public static MailData CreateHtmlMail(string htmlDocumentPath)
        {
            // Matches img tags and imagedata elements and captures the double-quoted src value;
            // single-quoted or unquoted sources are not matched.
            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"(?:imagedata|img)[^>]+src=""([^""]+)""");

            // Read with the system ANSI code page.
            var s = File.ReadAllText(htmlDocumentPath, Encoding.Default);
            srcValueToCidName = new Dictionary<string, string>();
            s = regex.Replace(s, ImageSourceMatchEvaluator);

            var mailData = new MailData(s);

            var directory = Path.GetDirectoryName(htmlDocumentPath);
            // Each file is moved next to the HTML document under its cid name, e.g. document
            // C:\t\m.htm with src "m_files/image001.png" moves C:\t\m_files\image001.png to
            // C:\t\image001.png@<guid>.
            foreach (string oldSrcValue in srcValueToCidName.Keys)
            {
                var displayName = srcValueToCidName[oldSrcValue];
                var newFilePath = Path.Combine(directory, displayName);
                var oldFilePath = Path.Combine(directory, oldSrcValue);

                // File.Move throws when the target exists, so an existing file of that name is
                // used as is.
                if (!File.Exists(newFilePath))
                {
                    File.Move(oldFilePath, newFilePath);
                }

                mailData.DisplayNameToFilePath.Add(displayName, newFilePath);
            }

            return mailData;
        }

        private static string ImageSourceMatchEvaluator(System.Text.RegularExpressions.Match m)
        {
            var oldSrcValue = m.Groups[1].Value;
            // A src that occurs several times maps to the same cid name, so each image is attached
            // only once.
            if (!srcValueToCidName.TryGetValue(oldSrcValue, out var newSrcValue))
            {
                newSrcValue = $"{Path.GetFileName(oldSrcValue)}@{Guid.NewGuid()}";
                srcValueToCidName.Add(oldSrcValue, newSrcValue);
            }

            // The replacement is done inside the matched text only, leaving the rest of the
            // document untouched.
            return m.Groups[0].Value.Replace(oldSrcValue, "cid:" + newSrcValue);
        }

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
        /// Defaults to 10.
        /// </summary>
        public int MailVersandPause { get; set; }
        bool sent = false;
        private MailSenderType Type;
        /// <summary>
        /// One MAPI session shared by all instances: the first SimpleMAPI sender logs on, ShutDown
        /// logs off and clears it.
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
                    // A zero handle means no parent window for the logon.
                    mapi.Logon(new IntPtr(0));
                }
            }
            else if (type == MailSenderType.Outlook)
            {
                // Outlook requirements are checked at construction, so an unusable setup fails
                // before any mail is built.
                if (!IsOutlookInstalled)
                    throw new Exception("Outlook ist nicht installiert");

                if (!IsOutlookStandard)
                    throw new Exception("Outlook ist nicht das Standard-Mailprogramm");

            }
        }

        public static void ShutDown()
        {
            if (mapi != null)
                mapi.Logoff();
            mapi = null;
        }

        public bool Send(string recipient, string subject, string message, IEnumerable<MailSenderAttachment> attachments, bool editAfterwards, string ccRecipient = null, string bccRecipient = null, bool outlookSignatureForMails = false)
        {
            try
            {
                // Any failure is shown to the user and reported as false; Send itself does not
                // throw.
                return SendIntern(recipient, subject, message, attachments, ref editAfterwards, ccRecipient, bccRecipient, outlookSignatureForMails);
            }
            catch (Exception exc)
            {
                var message1 = string.Empty;
                // COM errors point to the mail client or Office setup, so a hint for that is
                // appended.
                if (exc is COMException)
                {
                    message1 =
                        "\r\nBitte prüfen Sie, ob Sie ein MAPI fähigen EMail-Client verwenden und ob dieser als Standard eingestellt wurde." +
                        "\r\nIst Ihr EMail Client Outlook, dann führen Sie bitte eine Reparatur Ihres Microsoft Office durch oder bitten Sie Ihren Systemadministrator eine Office-Reparatur durchzuführen." +
                        "\r\nEine Anleitung für eine Office-Reparatur finden Sie auch hier: https://support.office.com/de-de/article/reparieren-einer-office-anwendung-7821d4b6-7c1d-4205-aa0e-a6b40c5bb88b";
                }


                CoreFactory.CreateUserCommunicator().Error("EMail senden", "Beim Senden der EMail ist ein Fehler aufgetreten." + message1, exc);
            }
            return false;
        }

        private void outApp_ItemSend(object Item, ref bool Cancel)
        {
            sent = true;
        }

        #region Instanz unabhängig

        public static bool IsOutlookStandard
        {
            get
            {
                // Reads the default value of the mailto open command; the match on "OUTLOOK.EXE"
                // is case-sensitive.
                string command = Registry.GetValue(@"HKEY_CLASSES_ROOT\mailto\shell\open\command", string.Empty, string.Empty).ToString();
                return command.Contains("OUTLOOK.EXE");
            }
        }

        public static bool IsOutlookInstalled
        {
            get
            {
                // A registered Outlook.Application ProgID is taken as Outlook being installed.
                return System.Type.GetTypeFromProgID("Outlook.Application") != null;
            }
        }

        /// <summary>
        /// Converts via a DevExpress document model, which is disposed even if conversion throws.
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

        public string FileExtension
        {
            get
            {
                // Computed lazily; the empty string marks "not computed yet", e.g. "plan.pdf"
                // gives "pdf".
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
