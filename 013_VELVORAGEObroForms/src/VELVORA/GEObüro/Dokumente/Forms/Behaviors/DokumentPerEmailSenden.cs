/*
 * Builds a command that sends all selected documents together as attachments of one mail.
 * CreateCommand collects the #Dokument ids of the selection and passes them to Send. Send stages a
 * copy of each document under its repository file name, hands the list to MailSender and
 * afterwards deletes the staged files and their folders. Outlook is used when it is the standard
 * mail program, otherwise Simple MAPI.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Dokumente.Forms.Behaviors;
using VELVORA.GEObüro.Forms.Mail;
using VELVORA.Ressource;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Input;

namespace VELVORA.GEObüro.Dokumente.Forms.Behaviors {
    public class DokumentPerEmailSenden {
        public static Bitmap Icon => Icons16.als_Email_senden_16x16;

        public static string Text => "Als E-Mail Anhang versenden";

        private readonly IDokumentenManagement dokumentenManagement;
        private readonly IGEObüroParameter geobüroParameter;
        private readonly IGEObüroEinstellungen geobüroEinstellungen;

        public DokumentPerEmailSenden(IDokumentenManagement dokumentenManagement, IGEObüroParameter geobüroParameter, IGEObüroEinstellungen geobüroEinstellungen) {
            this.geobüroEinstellungen = geobüroEinstellungen;
            this.geobüroParameter = geobüroParameter;
            this.dokumentenManagement = dokumentenManagement;
        }

        public static ICommand CreateCommand(System.Func<object, ISelectableRows> selection, System.Func<bool> canExecute, IDokumentenManagement dokumentenManagement, IGEObüroParameter geobüroParameter, IGEObüroEinstellungen geobüroEinstellungen) {
            var command = new DokumentPerEmailSenden(dokumentenManagement, geobüroParameter, geobüroEinstellungen);
            return new DefaultCommand(o => {
                int[] docIds = RowSelection.GetSelectedValues<int>(o, selection, "#Dokument");
                command.Send(docIds);
            }, o => canExecute() && RowSelection.ExistValues(o, selection, "#Dokument"));
        }

        private void Send(int[] dokumentIds) {
            // IsOutlookStandard decides both the sender type and whether the configured send pause
            // applies; the pause is set only for Outlook.
            MailSender mailSender = (MailSender.IsOutlookStandard ? new MailSender(MailSenderType.Outlook) : new MailSender(MailSenderType.SimpleMAPI));
            if(MailSender.IsOutlookStandard) {
                mailSender.MailVersandPause = geobüroEinstellungen.EmailVersandPause;
            }
            List<MailSenderAttachment> fileList = new List<MailSenderAttachment>();
            foreach(int docId in dokumentIds) {
                string sourcePath = dokumentenManagement.GetDokumentFilePath(docId, true, false);
                // Documents without a resolvable path are skipped silently, so the mail may carry
                // fewer attachments than ids were selected.
                if((sourcePath != null) && (sourcePath.Length > 0)) {
                    File.SetAttributes(sourcePath, FileAttributes.Normal);
                    string fileName = dokumentenManagement.DokumentRepository.GetFileNameFor(docId);

                    // Each document gets its own subfolder, named by its id, next to the source
                    // file. Two documents with the same repository file name therefore do not
                    // overwrite each other, e.g. 17\Brief.pdf and 18\Brief.pdf.
                    string subfolderName = Path.Combine(Path.GetDirectoryName(sourcePath), docId.ToString());
                    Directory.CreateDirectory(subfolderName);

                    string targetPath = Path.Combine(subfolderName, fileName);

                    // Files inside the temp directory are moved, replacing an existing target. All
                    // other files are copied with overwrite, so the original stays in place.
                    if(sourcePath.StartsWith(geobüroParameter.TempVerzeichnis)) {
                        if(File.Exists(targetPath))
                            File.Delete(targetPath);
                        File.Move(sourcePath, targetPath);
                    }
                    else
                        File.Copy(sourcePath, targetPath, true);

                    var attachment = new MailSenderAttachment(targetPath, false);
                    fileList.Add(attachment);
                }
            }
            // No mail is opened when no document could be staged.
            if(fileList.Count > 0)
                mailSender.Send(string.Empty, string.Empty, string.Empty, fileList, true, null, null, geobüroEinstellungen.OutlookSignatureForMails);
            // After Send returns, each staged file is removed and then its per-document subfolder,
            // which at that point holds no other staged file.
            foreach(var item in fileList) {
                File.Delete(item.File);
                Directory.Delete(Path.GetDirectoryName(item.File));
            }
        }

    }
}
