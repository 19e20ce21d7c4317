/*
 * Takes the item currently selected in the running Outlook and writes it to a file in the
 * program's temporary folder. Along with the path, it returns the subject, a reference address,
 * mail info, direction and date. SaveSelectedItem attaches to Outlook, wraps the first selected
 * object in an OutlookItem and hands it to Save. Save derives the file name from the subject and
 * chooses between the message format and HTML based on attachments and a user setting. It then
 * shortens over-long paths, writes the file and, for HTML output, embeds the images.
 */
using VELVORA.Core.IO;
using static VELVORA.GEObüro.Parameter;
using VELVORA.GEObüro.Windows.Forms;
using VELVORA.GEObüro.Windows.Forms.Controls;
using Microsoft.Office.Interop.Outlook;
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Application = Microsoft.Office.Interop.Outlook.Application;
using GBApp = VELVORA.Core.Forms.CoreFactory;
using ml = VELVORA.GEObüro.ML.ml;

namespace VELVORA.GEObüro.IO
{
    internal class OutlookMailManager
    {
        /// <summary>
        /// These are the path limits for the whole file and for its directory part. Save only
        /// shortens paths longer than maxFilePathLength.
        /// </summary>
        private const int maxFilePathLength = 260;
        private const int maxDirectoryNameLength = 248;
        private readonly EmailInfoReader emailInfoReader;

        public OutlookMailManager()
        {
            emailInfoReader = new EmailInfoReader();
        }

        /// <summary>
        /// Every character that is not a letter or digit becomes a space, together with all other
        /// occurrences of that character. The length stays the same, so the index loop stays valid.
        /// Example: "AW: Termin/Plan" becomes "AW  Termin Plan.msg" in the temp folder.
        /// </summary>
        string Filename(string name)
        {
            for (int i = 0; i < name.Length; i++)
            {
                if (!char.IsLetterOrDigit(name, i))
                {
                    name = name.Replace(name.Substring(i, 1), " ");
                }
            }
            name = name.Trim();
            name += ".msg";
            string file = Path.Combine(GEObüroMain.TempVerzeichnis, name);
            return file;
        }
        bool IsSentFolderActive(Application outlook)
        {
            // The sent folder is recognised only by an explorer caption that begins with
            // "gesendet", in any letter case.
            return outlook.ActiveExplorer().Caption.ToLower().StartsWith("gesendet");
        }

        public string SaveSelectedItem(out string subject, out string sender, out EmailInfo mailInfo, out bool isSentFolder, out DateTime date)
        {
            return SaveSelectedItem(null, out subject, out sender, out mailInfo, out isSentFolder, out date);
        }

        public string SaveSelectedItem(string file, out string subject, out string refMailAdresse, out EmailInfo mailInfo, out bool ausgehend, out DateTime date)
        {
            subject = null;
            refMailAdresse = null;
            mailInfo = null;
            ausgehend = false;
            date = DateTime.MinValue;

            var outlook = Marshal.GetActiveObject("Outlook.Application") as Application;

            try
            {
                // The break means only the first selected object is processed. An empty selection
                // leaves every out value at its default and returns file unchanged.
                foreach (var o in outlook.ActiveExplorer().Selection)
                {
                    var item = new OutlookItem(o, outlook, IsSentFolderActive(outlook));

                    ausgehend = item.Outgoing;
                    Save(ref file, out subject, out refMailAdresse, out mailInfo, out date, item);
                    // An item dated in year 4501 is reported as DateTime.MinValue, after the file
                    // has already been saved.
                    if (item.Date.Year == 4501)
                    {
                        date = DateTime.MinValue;
                    }
                    break;
                }
            }
            catch (System.Exception ex)
            {
                // Errors from reading or saving are shown to the user and swallowed. The caller
                // then gets whatever file path Save had set before the failure.
                GBControl.ShowErrorMessage(null, ex.Message, System.Windows.Forms.Application.ProductName);
            }
            finally
            {
                Marshal.ReleaseComObject(outlook);
            }
            return file;
        }

        public void Save(ref string file, out string subject, out string refMailAdresse, out EmailInfo mailInfo, out DateTime date, OutlookItem item)
        {
            subject = item.Subject;
            // Incoming items refer to their sender, and outgoing ones to their first To recipient.
            refMailAdresse = item.Incoming ? GetFirstMail(item.Sender) : GetFirstMail(item.Recipient);
            mailInfo = GetMailInfo(item);
            date = item.Date;

            if (subject == null)
                subject = "unbenannt";

            if (file == null)
            {
                file = Filename(subject);
            }

            OlSaveAsType olSaveAsType = OlSaveAsType.olMSG;
            // Any choice other than Mit_Anhang saves HTML. The extension is swapped here, and
            // images are embedded into the written file afterwards.
            if (GetAnhangTyp(item) != GEObüroEinstellungen.EmailMitAnhangTyp.Mit_Anhang)
            {
                file = file.Replace(".msg", ".html");
                olSaveAsType = OlSaveAsType.olHTML;
            }
            // Only paths longer than 260 characters are shortened, and the shortening may throw
            // PathTooLongException.
            if (file.Length > maxFilePathLength)
            {
                file = RemoveExceedingCharactersFromFileName(file);
            }
            item.Save(file, olSaveAsType);
            if (olSaveAsType == OlSaveAsType.olHTML)
            {
                HtmlImageEmbedder.EmbedHtmlImages(file);
            }
        }

        private EmailInfo GetMailInfo(OutlookItem item)
        {
            return emailInfoReader.GetMailInfo(item);
        }

        private string GetFirstMail(string mailString)
        {
            if (mailString == null || !mailString.Contains(";"))
            {
                return mailString;
            }

            string[] mailStrings = mailString.Split(";".ToCharArray());
            return mailStrings[0];
        }

        private string RemoveExceedingCharactersFromFileName(string filePath)
        {
            string fileName = GetFileNameWithoutExtension(filePath);
            string directoryPath = GetDirectoryPath(filePath);
            // Example: a 270-character path loses 11 characters from its base name, giving 259
            // characters; the extension is kept.
            string fileNameWithExtension = fileName + Path.GetExtension(filePath);
            return Path.Combine(directoryPath, fileNameWithExtension);
        }

        private string GetDirectoryPath(string filePath)
        {
            string fileName = Path.GetFileName(filePath);
            // The directory part keeps its trailing separator and must not exceed 248 characters.
            string directoryPath = filePath.Substring(0, filePath.Length - fileName.Length);
            if (directoryPath.Length > maxDirectoryNameLength)
            {
                throw new PathTooLongException(
                    string.Format("Pfadtiefe zu groß. Bitte einen übergeordneten Ordner als temporäres Verzeichnis auswählen. \r\n" +
                    "Der Verzeichnis-Pfad darf maximal {0} Zeichen lang sein.\r\n" +
                    "Aktuelles Verzeichnis: '{1}'", maxDirectoryNameLength, directoryPath));
            }
            return directoryPath;
        }

        private string GetFileNameWithoutExtension(string filePath)
        {
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(filePath);
            // The +1 leaves the shortened path one character below the limit. If nothing of the
            // base name would remain, the method throws instead.
            int exceedingCharacters = filePath.Length - maxFilePathLength + 1;
            if (exceedingCharacters > 0)
            {
                int maxLength = fileNameWithoutExtension.Length - exceedingCharacters;
                if (maxLength < 1)
                {
                    throw new PathTooLongException("Pfadtiefe zu groß. Bitte einen übergeordneten Ordner als temporäres Verzeichnis auswählen.\r\n" +
                                                     "Aktueller Pfad: '" + filePath + "'");
                }
                fileNameWithoutExtension = fileNameWithoutExtension.Substring(0, maxLength);
            }
            return fileNameWithoutExtension;
        }

        private GEObüroEinstellungen.EmailMitAnhangTyp GetAnhangTyp(OutlookItem item)
        {
            GEObüroEinstellungen.EmailMitAnhangTyp typ = GEObüroMain.GBEinstellungen.EmailMitAnhang;
            // Items without attachments are always saved as messages, so the user is not asked.
            if (item.AttachmentsCount == 0)
            {
                typ = GEObüroEinstellungen.EmailMitAnhangTyp.Mit_Anhang;
            }
            // With the Fragen setting, the main form is brought to the front and the user is
            // asked. Yes keeps the attachments; any other answer keeps only the text.
            if (typ == GEObüroEinstellungen.EmailMitAnhangTyp.Fragen)
            {
                GEObüroMain.gbform.Activate();
                typ = (GBApp.CreateUserCommunicator(GEObüroMain.gbform).Question("Outlook", ml.ml_string(2605, "E-Mail mit Anhang übernehmen? Andernfalls wird nur der E-Mail-Text übernommen"), true, null) ? GEObüroEinstellungen.EmailMitAnhangTyp.Mit_Anhang : GEObüroEinstellungen.EmailMitAnhangTyp.Ohne_Anhang);
            }
            return typ;
        }
    }
}
