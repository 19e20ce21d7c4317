/*
 * Moves documents stored in the SQL Server filestream storage, up to a chosen date, into the zip
 * storage, and reports progress through the IProgressInfo events. The constructor throws if
 * filestream storage is not active or the first zip folder is missing. ExportCommand becomes
 * executable once ArchiveToDate is set. For each document ID, it records the export in the
 * document history, copies the content to a temp file, inserts that file into the zip storage and
 * then deletes it from the filestream. A failure on one document is logged and the loop goes on to
 * the next.
 */
using VELVORA.Core;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts;
using VELVORA.Core.Extensions;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.IO;
using System;
using System.IO;

namespace VELVORA.GEObüro.DatabaseDocumentExport
{
    public class DatabaseDocumentExportController : IProgressInfo
    {
        public DefaultCommand AbortCommand { get; private set; }
        public string ActionName => "Filestream-Dokumente werden ausgelagert";
        /// <summary>
        /// Setting the date re-evaluates ExportCommand, so the command turns on when a value is set
        /// and off when the date is cleared to null.
        /// </summary>
        public DateTime? ArchiveToDate
        {
            get => archiveToDate;
            set
            {
                archiveToDate = value;
                ExportCommand.RaiseCanExecuteChanged();
            }
        }
        public DefaultCommand ExportCommand { get; private set; }
        /// <summary>
        /// Equals the number of document IDs found. Progressing fires once for each ID reached,
        /// whether or not that document was exported.
        /// </summary>
        public int ProgressStepCount { get; private set; }

        private readonly ZipAblage zipAblage;
        private readonly DatenbankAblage datenbankAblage;
        private readonly IDokumentenManagementInfo info;
        private readonly TextFileLogger logger;
        private readonly IDokumentRepository repository;
        private readonly IUserCommunicator userCommunicator;
        private DateTime? archiveToDate;
        /// <summary>
        /// Set by AbortCommand and checked only at the start of each document, so the current
        /// document always finishes first.
        /// </summary>
        private bool cancelExportFlag;
        /// <summary>
        /// Keeps a yes answer to the overwrite question for the rest of one run.
        /// </summary>
        private bool overwriteZipFiles;

        public event EventHandler BeginProgress;
        public event EventHandler EndProgress;
        public event EventHandler Progressing;

        public DatabaseDocumentExportController(IUserCommunicator userCommunicator, IDokumentenManagementInfo info, DatenbankAblage datenbankAblage, ZipAblage dateiAblage, IDokumentRepository repository, TextFileLogger logger)
        {
            this.info = info;
            this.userCommunicator = userCommunicator;
            this.datenbankAblage = datenbankAblage;
            this.zipAblage = dateiAblage;
            this.repository = repository;
            this.logger = logger;

            ValidateConfiguration();
            ExportCommand = new DefaultCommand(o => Export(), o => CanExport());
            AbortCommand = new DefaultCommand(o => cancelExportFlag = true);
        }

        private void ValidateConfiguration()
        {
            if (!info.ActiveFilestream)
                throw new Exception("Die Dokumentenablage auf dem SQL Server ist bisher nicht eingerichtet worden.");

            // Only the first entry of the semicolon-separated AblagePfad is checked; for "A;B",
            // only "A" must exist.
            if (!Directory.Exists(GetAblagePfad(info)))
                throw new Exception("Das Verzeichnis der Zip-Ablage existiert nicht.");
        }

        private bool CanExport() => ArchiveToDate.HasValue;

        private void Export()
        {
            // An error that escapes ExportFiles is shown to the user. Either way, the log file is
            // opened afterwards if one exists.
            try { ExportFiles(ArchiveToDate.Value); }
            catch (Exception ex) { userCommunicator.Error("Filestream-Dokumente Export", "Beim Export der Filestream-Dokumente ist ein Fehler aufgetreten.\n\n" + ex.Message, ex); }
            if (logger.ExistsLog()) logger.OpenLogFile();
        }

        private void ExportFiles(DateTime toDate)
        {
            var exportCounter = 0;
            // Resetting these flags keeps an earlier abort or overwrite answer from carrying into
            // this run.
            cancelExportFlag = false;
            overwriteZipFiles = false;

            // The IDs are fetched once, up front, so ProgressStepCount is known before
            // BeginProgress fires.
            var docIds = GetDokumentIdsFromDokumenteInFileStream(toDate);
            ProgressStepCount = docIds.Length;
            OnEvent(BeginProgress);
            logger.NewLog();

            foreach (var docId in docIds)
            {
                if (cancelExportFlag) break;

                // Each document is disposed after its step, even when the step throws.
                using (var doc = GetDokumentFromFileStream(docId))
                {
                    try
                    {
                        // Documents without a TempFile are skipped without logging and are not
                        // counted.
                        if (doc.TempFile != null)
                        {
                            LogExportToHistory(docId, doc);
                            // ExportToZipAblage throws before DeleteExportedFile runs, so a failed
                            // copy leaves the content in the filestream.
                            ExportToZipAblage(doc);
                            DeleteExportedFile(docId, doc);
                            exportCounter++;
                        }
                    }
                    catch (Exception ex) { WriteExceptionLog(doc, ex); }
                    finally { OnEvent(Progressing); }
                }
            }

            // The count includes only documents whose steps all succeeded. After an abort, it
            // reports the documents exported up to that point.
            userCommunicator.Info("Filestream-Dokumente Export", $"Es wurden {exportCounter} Filestream-Dokumente erfolgreich in die Zip-Ablage exportiert.");
            OnEvent(EndProgress);
        }

        private Dokument GetDokumentFromFileStream(int docId) => repository.GetDokument(docId, false);

        private int[] GetDokumentIdsFromDokumenteInFileStream(DateTime toDate)
            => repository.GetVorgangDokumentIds(AblageMedium.Datenbank,
                null, toDate.AddDays(1));

        private void DeleteExportedFile(int docId, Dokument exportDocument) => repository.DeleteDokumentFromFileStream(docId, exportDocument.TempFile.FilePath, "Dokument wurde exportiert.");

        private void LogExportToHistory(int docId, Dokument exportDocument) => repository.UpdateDokument(docId, DokumentStatus.Export, "Dokumentenexport", exportDocument.TempFile.FilePath, true);

        private void ExportToZipAblage(Dokument document)
        {
            var exportDir = Path.Combine(info.TempPfad, "Export");
            Directory.CreateDirectory(exportDir);
            // The temp copy goes to TempPfad\Export under the document's own file name, inside a
            // DokumentTempFile scope.
            var path = Path.Combine(exportDir, document.FileName);

            using (new DokumentTempFile(path, false))
            {
                string filePath = datenbankAblage.TryToWriteToFile(document);

                if (!File.Exists(filePath))
                    throw new Exception($"Die Datei '{filePath}' wurde nicht aus der Datenbankablage exportiert.");

                // File.Copy does not overwrite, so an existing file at that temp path makes the
                // copy throw, and the document is then logged as failed.
                File.Copy(filePath, path);

                if (!File.Exists(path))
                    throw new Exception($"Die Datei '{path}' konnte nicht in das Temp-Verzeichnis geschrieben werden.");

                // The question is asked only when the file already exists in the first zip
                // storage. If the answer is no, the delete is skipped but InsertDokumentContent
                // still runs.
                if (zipAblage.ExistsFileInFirstAblage(document) && ShouldOverwrite(document))
                    zipAblage.DeleteFile(document, true);
                zipAblage.InsertDokumentContent(document.Id, path, "Auslagerung aus der Datenbank.", DokumentStatus.Einlagerung);
            }
        }

        private string GetAblagePfad(IDokumentenManagementInfo info) => info.AblagePfad.Split(";".ToCharArray())[0];

        /// <summary>
        /// Once the user answers yes, the flag stays true and the short-circuit || skips the
        /// question for later conflicts. A no answer means the question is asked again at the next
        /// conflict.
        /// </summary>
        private bool ShouldOverwrite(Dokument document) => overwriteZipFiles = overwriteZipFiles || userCommunicator.Question("Filestream-Dokumente Export", "In der Zip-Ablage ist das zu exportierende Dokument \"" + document.FileName + "\" bereits vorhanden.\nSoll diese Datei und folgende, bereits vorhandene Dateien in der Zip-Ablage überschrieben werden?", true, null);

        private void WriteExceptionLog(Dokument document, Exception e)
        {
            // If GetDokument returned null, reading TempFile throws, and the entry is logged with
            // an empty document name.
            var docName = document != null ? document.FileName : string.Empty;
            var innerException = e.InnerException != null ? e.InnerException.Message : string.Empty;
            logger.Write("Filestream-Dokumente Export (" + docName + ")", e.Message + " " + innerException);
        }

        /// <summary>
        /// The null-conditional call skips events that have no subscribers.
        /// </summary>
        protected virtual void OnEvent(EventHandler handler) => handler?.Invoke(this, EventArgs.Empty);
    }
}
