/*
 * Builds a command that opens an Outlook mail for the focused document, passing the document to
 * MailSender as an attachment flagged true. The command is enabled only when canExecute holds, a
 * #Dokument value is selected and Outlook is installed. Send stages the document under its
 * repository file name in the same folder as its source, sends it and deletes the staged file.
 */
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Forms.Mail;
using VELVORA.Ressource;
using System;
using System.Drawing;
using System.IO;
using System.Windows.Input;

namespace VELVORA.GEObüro.Dokumente.Forms.Behaviors {
    public class DokumentPerMailInhaltSenden {
        public static Bitmap Icon => Icons16.als_Inhalt_einer_Mail_senden_16x16;

        public static string Text => "Als Inhalt einer E-Mail versenden";

        private bool IsAvailable() {
            return MailSender.IsOutlookInstalled;
        }

        private readonly IDokumentenManagement dokumentenManagement;
        private readonly IGEObüroParameter geobüroParameter;

        public DokumentPerMailInhaltSenden(IDokumentenManagement dokumentenManagement, IGEObüroParameter geobüroParameter) {
            this.geobüroParameter = geobüroParameter;
            this.dokumentenManagement = dokumentenManagement;
        }

        public static ICommand CreateCommand(Func<object, ISelectableRows> selection, Func<bool> canExecute, IDokumentenManagement dokumentenManagement, IGEObüroParameter geobüroParameter) {
            var command = new DokumentPerMailInhaltSenden(dokumentenManagement, geobüroParameter);
            return new DefaultCommand(o => {
                // Only the focused row is used, even when more rows are selected.
                int docId = RowSelection.GetFocusedValue<int>(o, selection, "#Dokument");
                command.Send(docId);
            }, o => canExecute() && RowSelection.ExistValues(o, selection, "#Dokument", 1) && command.IsAvailable());
        }

        private void Send(int docId) {
            string sourcePath = dokumentenManagement.GetDokumentFilePath(docId, true, false);
            // Without a path nothing happens and no mail is opened.
            if((sourcePath != null) && (sourcePath.Length > 0)) {
                File.SetAttributes(sourcePath, FileAttributes.Normal);
                // Beim Senden muss der Dateiname auf den ursprünglichen Namen gesetzt werden.
                string fileName = dokumentenManagement.DokumentRepository.GetFileNameFor(docId);

                // The staged file sits beside the source file and differs only by taking the
                // repository file name.
                string targetPath = Path.Combine(Path.GetDirectoryName(sourcePath), fileName);

                // Temp files are moved; all others are copied with overwrite, so the stored
                // document is left untouched.
                if(sourcePath.StartsWith(geobüroParameter.TempVerzeichnis)) {
                    File.Move(sourcePath, targetPath);
                }
                else {
                    File.Copy(sourcePath, targetPath, true);
                }

                var attachment = new MailSenderAttachment(targetPath, true);
                MailSender mailSender = new MailSender(MailSenderType.Outlook);
                mailSender.Send(string.Empty, string.Empty, string.Empty, new MailSenderAttachment[] { attachment }, true, null, null, false);
                // Removing the staged file after Send returns means that, for a temp source that
                // was moved, no file of it is left behind.
                File.Delete(targetPath);
            }
        }

    }
}
