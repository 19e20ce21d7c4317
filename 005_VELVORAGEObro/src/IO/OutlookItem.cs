/*
 * Wraps one selected Outlook object of unknown COM type and copies its subject, sender,
 * recipients, date and attachment count into plain properties. The constructor tries the object as
 * a mail, report, post and meeting item in that order, keeps each typed view, and fills the
 * properties from the first one that matched. Save dispatches on the typed views in the same
 * order. Direction is decided before the properties are filled, because the mail date depends on
 * it. For mail, direction relies on the static OutlookServer, which has to be set before any
 * instance is built. Address lookups that throw are turned into German message strings, so they do
 * not abort construction.
 */
using System;
using VELVORA.GEObüro.Contracts.IO;
using Microsoft.Office.Interop.Outlook;
using MailItem = Microsoft.Office.Interop.Outlook.MailItem;
namespace VELVORA.GEObüro.IO
{
    internal class OutlookItem
    {
        /// <summary>
        /// Each typed view is null unless the object supports that interface, and the Is...Item
        /// checks test exactly these fields.
        /// </summary>
        private readonly MailItem mi;
        private readonly ReportItem ri;
        private readonly PostItem pi;
        private readonly MeetingItem meetingItem;
        private readonly Application outlook;
        /// <summary>
        /// Tells whether the item was taken while a sent folder was active. It decides direction
        /// for non-mail items and for two of the server rules.
        /// </summary>
        private readonly bool isSentFolder;

        public object Item { get; private set; }
        public string Subject { get; private set; }
        public string Sender { get; private set; }
        public string Recipient { get; private set; }
        public string CC { get; private set; }
        public string BCC { get; private set; }
        public DateTime Date { get; private set; }
        public int AttachmentsCount { get; private set; }
        /// <summary>
        /// Shared by all instances and read in the constructor through the inbox checks, so it must
        /// be assigned before items are created.
        /// </summary>
        public static MailServerType OutlookServer;
        public bool Incoming { get; }
        public bool Outgoing
        {
            get { return !Incoming; }
        }

        public OutlookItem(object o, Application outlook, bool isSentFolder)
        {
            Item = o;
            this.outlook = outlook;
            mi = o as MailItem;
            ri = o as ReportItem;
            pi = o as PostItem;
            meetingItem = o as MeetingItem;
            this.isSentFolder = isSentFolder;

            // Computed before the Init calls because InitWithMailItem picks ReceivedTime or SentOn
            // from it. Non-mail items count as incoming whenever they were not taken from a sent
            // folder.
            Incoming = IsMailItem() ? IsFromPosteingang(mi) : !isSentFolder;

            // Only the first matching type is used. An object of none of these types leaves the
            // text properties null, Date at DateTime.MinValue and AttachmentsCount at 0.
            if (IsMailItem())
            {
                InitWithMailItem();
                return;
            }
            if (IsReportItem())
            {
                InitWithReportItem();
                return;
            }
            if (IsPostItem())
            {
                InitWithPostItem();
                return;
            }
            else if (IsMeetingItem())
            {
                InitWithMeetingItem();
            }
        }

        private void InitWithMailItem()
        {
            Subject = mi.Subject;
            Sender = GetSenderEmailAddress(outlook, mi);
            string to, cc, bcc;
            GetEmpfängerEmailAddress(outlook, mi, out to, out cc, out bcc);
            Recipient = to;
            CC = cc;
            BCC = bcc;
            Date = Incoming ? mi.ReceivedTime : mi.SentOn;
            AttachmentsCount = mi.Attachments.Count;
        }

        /// <summary>
        /// Mail counts as incoming if any server-specific rule holds. With an OutlookServer value
        /// that none of the three rules checks, mail is always outgoing.
        /// </summary>
        bool IsFromPosteingang(MailItem mi)
        {
            return IsFromExchangePosteingang(mi) || IsFromKerioPosteingang(mi) || IsFromMdaemonPosteingang(mi);
        }

        private bool IsFromExchangePosteingang(MailItem mi)
        {
            // Exchange mail is incoming when it carries a ReceivedByName; the sent-folder flag is
            // not consulted here.
            return !string.IsNullOrEmpty(mi.ReceivedByName) && OutlookServer == MailServerType.Exchange;
        }

        private bool IsFromKerioPosteingang(MailItem mi)
        {
            if (OutlookServer == MailServerType.Kerio)
            {
                // A received year of 4500 or later makes the mail outgoing regardless of folder;
                // below that, the folder decides.
                if (mi.ReceivedTime.Year < 4500)
                {
                    return !isSentFolder;
                }
            }
            return false;
        }

        private bool IsFromMdaemonPosteingang(MailItem mi)
        {
            return OutlookServer == MailServerType.Mdaemon && !isSentFolder;
        }

        private void InitWithReportItem()
        {
            // Reports carry no sender or recipients, so those stay null and the creation time
            // serves as the date.
            Subject = ri.Subject;
            Date = ri.CreationTime;
            AttachmentsCount = ri.Attachments.Count;
        }

        private void InitWithPostItem()
        {
            // Post items leave the recipients null and AttachmentsCount at 0.
            Subject = pi.Subject;
            Sender = pi.SenderEmailAddress;
            Date = pi.ReceivedTime;
        }

        private void InitWithMeetingItem()
        {
            Subject = meetingItem.Subject;
            Sender = meetingItem.SenderEmailAddress;
            Date = meetingItem.ReceivedTime;
            AttachmentsCount = meetingItem.Attachments.Count;
        }

        /// <summary>
        /// Writes through the first non-null typed view. An object that matched no type is silently
        /// not written.
        /// </summary>
        public void Save(string file, OlSaveAsType type)
        {
            if (IsMailItem())
            {
                mi.SaveAs(file, type);
                return;
            }
            if (IsReportItem())
            {
                ri.SaveAs(file, type);
                return;
            }
            if (IsPostItem())
            {
                pi.SaveAs(file, type);
                return;
            }
            if (IsMeetingItem())
            {
                meetingItem.SaveAs(file, type);
            }
        }

        private string GetSenderEmailAddress(Application ol, MailItem mi)
        {
            try
            {
                return GetSenderEmailAddressFrom(ol, mi);
            }
            catch
            {
                return "Der Sender konnte nicht ermittelt werden.";
            }
        }

        private void GetEmpfängerEmailAddressFrom(Application ol, MailItem mi, out string to, out string cc, out string bcc)
        {
            to = null;
            cc = null;
            bcc = null;

            // Each recipient's address is resolved and appended to the list for its type; other
            // recipient types are dropped. Lists start as null, so a mail with no CC keeps cc
            // null.
            foreach (Recipient empf in mi.Recipients)
            {
                string address = empf.Address;
                address = TryGetExchangeMailAdress(ol, mi, address);
                switch (empf.Type)
                {
                    case (int)OlMailRecipientType.olTo:
                        to = AddSemicolonSeperated(to, address);
                        break;
                    case (int)OlMailRecipientType.olCC:
                        cc = AddSemicolonSeperated(cc, address);
                        break;
                    case (int)OlMailRecipientType.olBCC:
                        bcc = AddSemicolonSeperated(bcc, address);
                        break;
                }
            }
        }

        private string AddSemicolonSeperated(string baseString, string addingString)
        {
            if (!string.IsNullOrEmpty(baseString))
            {
                return string.Join(";", baseString, addingString);
            }
            return addingString;
        }

        private string TryGetExchangeMailAdress(Application ol, MailItem mi, string address)
        {
            // Only addresses without an at sign are resolved, and only when the sender type is
            // "EX" or the address has the case-sensitive "/o=exchange" prefix. Anything else,
            // including null, comes back unchanged.
            if (address != null && !address.Contains("@"))
            {
                if (mi.SenderEmailType == "EX" || address.StartsWith("/o=exchange"))
                {
                    // A recipient with no Exchange user keeps its original address.
                    ExchangeUser exUser = ol.GetNamespace("MAPI").CreateRecipient(address).AddressEntry.GetExchangeUser();
                    if (exUser != null)
                    {
                        address = exUser.PrimarySmtpAddress;
                    }
                }
            }
            return address;
        }

        private string GetAddress(MailItem mi)
        {
            /* falls Outlook 2000 und Nicht Exchange. Dann Absender über Responem (RE) ermitteln */
            MailItem res = mi.Reply();
            string fromAddress = null;
            // A reply is addressed to the original sender, so the first recipient of a generated
            // reply is taken as the sender. The result is null when the reply has no recipients.
            foreach (var rec in res.Recipients)
            {
                fromAddress = ((Microsoft.Office.Interop.Outlook.Recipient)rec).Address;
                break;
            }
            return fromAddress;
        }
        private static string GetAddressFromExchange(Application ol, MailItem mi)
        {
            // Returns null when the sender entry has no Exchange user, which lets
            // GetSenderEmailAddressFrom fall through to its next strategy.
            ExchangeUser ex = ol.GetNamespace("MAPI").CreateRecipient(mi.SenderEmailAddress).AddressEntry.GetExchangeUser();
            if (ex == null)
            {
                return null;
            }
            return ex.PrimarySmtpAddress;
        }

        static bool IsÄlterAls2003(Application ol)
        {
            return ol.Version.StartsWith("9") || ol.Version.StartsWith("10");
        }

        private static bool Is2003(Application ol)
        {
            return ol.Version.StartsWith("11");
        }

        private static bool IsExchangeMail(MailItem mi)
        {
            return mi.SenderEmailType == "EX";
        }

        private void GetEmpfängerEmailAddress(Application ol, MailItem mi, out string to, out string cc, out string bcc)
        {
            // cc and bcc are assigned before the try so that every out parameter is definitely
            // assigned on the catch path, where only to is set.
            cc = null;
            bcc = null;
            try
            {
                GetEmpfängerEmailAddressFrom(ol, mi, out to, out cc, out bcc);
            }
            catch
            {
                to = "Der Empfänger konnte nicht ermittelt werden.";
            }
        }

        private string GetSenderEmailAddressFrom(Application ol, MailItem mi)
        {
            string result = null;
            // The strategies run in order until one yields a value. Example: version "11" with an
            // EX sender skips the Exchange lookup and the reply lookup, then takes
            // SenderEmailAddress. Version "9" never reads SenderEmailAddress directly, so a failed
            // reply lookup ends as the empty string.
            if (!Is2003(ol) && !IsÄlterAls2003(ol) && IsExchangeMail(mi))
            {
                /* falls Ol >= 2003 und Exchange, dann E-Mail-Addrese über Username holen */
                result = GetAddressFromExchange(ol, mi);
            }
            if ((result == null) && (IsÄlterAls2003(ol)))
            {
                /* falls Outlook 2000 und Nicht Exchange. Dann Absender über Responem (RE) ermitteln */
                result = GetAddress(mi);
            }
            if ((result == null) && (!IsÄlterAls2003(ol)))
            {
                /* ansonsten versuchen verücher Weise das letzte Mittel, ganz einfach die SendenName nehmen. */
                result = mi.SenderEmailAddress;
            }
            return result ?? string.Empty;
        }

        private bool IsMailItem()
        {
            return (mi != null);
        }

        private bool IsReportItem()
        {
            return (ri != null);
        }

        private bool IsPostItem()
        {
            return (pi != null);
        }

        private bool IsMeetingItem()
        {
            return (meetingItem != null);
        }
    }
}
