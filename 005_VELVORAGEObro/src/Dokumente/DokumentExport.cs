/*
 * Moves the contents of print-list documents between database storage and file storage when the
 * configured storage target changes. The public entry point compares the old and new targets and
 * calls one of two move routines. Both routines load the affected document ids with a SQL query.
 * The database-to-file move copies each document, then deletes its stored data. The
 * file-to-database move first runs three user-confirmed checks in order: missing files, locked
 * files, and other running instances. If any check is declined, it cancels with
 * OperationCanceledException.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Contracts.IO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;

namespace VELVORA.GEObüro.Dokumente
{
    public class DokumentExport
    {
        /// <summary>
        /// Runs the selection queries. The document contents themselves go through the
        /// DokumentenManagement singleton.
        /// </summary>
        private readonly IDbConnector dbConnector;
        /// <summary>
        /// Used only to count the computers currently registered, before a file-to-database move.
        /// </summary>
        private readonly ILizenzManager lizenzManager;

        public DokumentExport(IDbConnector dbConnector, ILizenzManager lizenzManager)
        {
            this.lizenzManager = lizenzManager;
            this.dbConnector = dbConnector;
        }

        /// <summary>
        /// Does nothing unless the target changed and either the old or the new target is
        /// AblageMedium.Directory; a change between two non-directory targets moves nothing.
        /// </summary>
        public void VerschiebenDerDruckdokumenteBeiAblagenÄnderung(AblageMedium dokumentAblageZiel, AblageMedium dokumentAblageZielAlt)
        {
            if (dokumentAblageZielAlt != dokumentAblageZiel)
            {
                // Example: old Directory and new non-directory fails the inner test and moves
                // files into the database; old non-directory and new Directory moves database
                // contents out to files.
                if (dokumentAblageZielAlt == AblageMedium.Directory || dokumentAblageZiel == AblageMedium.Directory)
                {
                    if (dokumentAblageZiel == AblageMedium.Directory)
                    {
                        VerschiebeDokumenteVonDatenbankInDateiAblage();
                    }
                    else
                    {
                        VerschiebeDokumenteVonDateiInDatenbankAblage();
                    }
                }
            }
        }

        private void VerschiebeDokumenteVonDatenbankInDateiAblage()
        {
            var dokumentRepository = DokumentenManagement.Instance.DokumentRepository;

            // Selects each document referenced by gbdruckliste once, limited to ids listed in
            // DokumentIdsWhereFsDatenExistView, with the id under the column name ID.
            var query = @"
select DISTINCT gbdruckliste.#dokument ID, convert(varchar, gbdokument.id)+Dokumenttyp Datei
from gbdruckliste 
join gbdokument on gbdruckliste.#dokument=gbdokument.id
WHERE gbdokument.id IN (select #dokument FROM DokumentIdsWhereFsDatenExistView);
";

            using (var table = new DataTable())
            {
                // A CommandTimeout of 0 lets the query run without a time limit, so large print
                // lists are not cut off.
                using (var adapter = dbConnector.CreateDataAdapter(query, (adapter) => { adapter.SelectCommand.CommandTimeout = 0; }))
                {
                    adapter.Fill(table);
                }
                foreach (DataRow row in table.Rows)
                {
                    int id = (int)row["ID"];
                    var dokument = DokumentenManagement.Instance.DokumentRepository.GetDokument(id, false);
                    // The content is first written from the database storage to a file. That file
                    // is inserted into the file storage, and only then is the database copy
                    // removed. If the insert throws, the delete is never reached and the content
                    // stays in the database.
                    var tempFile = DokumentenManagement.Instance.DatenbankAblage.TryToWriteToFile(dokument);
                    DokumentenManagement.Instance.DateiAblage.InsertDokumentContent(id, tempFile, "Kopiert", DokumentStatus.Read);
                    DokumentenManagement.Instance.DokumentRepository.DeleteDokumentFromFileStream(id, dokument.TempFile.FilePath, "Dokument von Datenbank-Ablage in die Datei-Ablage verschoben.");
                }
            }
        }

        /// <summary>
        /// Returns false when the user refuses to skip a missing file; otherwise returns true, with
        /// every row whose file is missing removed from the table.
        /// </summary>
        private bool EntferneFehlendeDateien(DataTable table)
        {
            // table.Select() returns an array of the rows, so removing rows from the table inside
            // this loop does not disturb the iteration.
            foreach (var row in table.Select())
            {
                int id = (int)row["ID"];
                var dokument = DokumentenManagement.Instance.DokumentRepository.GetDokument(id, false);
                var path = DokumentenManagement.Instance.DateiAblage.TryToWriteToFile(dokument);
                if (!File.Exists(path))
                {
                    var communicator = CoreFactory.CreateUserCommunicator();
                    // When no path came back, a path is built from the document id and extension,
                    // only so the message can name the expected file.
                    if (string.IsNullOrEmpty(path))
                    {
                        path = DokumentenManagement.Instance.DateiAblage.CreateFilePathFor(dokument.Id, dokument.Endung);
                    }
                    if (!communicator.Question("Dokument", $"Die Datei '{path}' konnte nicht gefunden werden.\r\n\r\nImport dieser Datei überspringen?"))
                    {
                        return false;
                    }
                    table.Rows.Remove(row);
                }
            }
            return true;
        }

        /// <summary>
        /// For each row whose file exists, asks again and again until the file is no longer locked.
        /// Returns false as soon as the user declines to check again.
        /// </summary>
        private bool PrüfenObDateienGeöffnetSind(DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                int id = (int)row["ID"];
                var dokument = DokumentenManagement.Instance.DokumentRepository.GetDokument(id, false);
                var destFile = DokumentenManagement.Instance.DateiAblage.TryToWriteToFile(dokument);
                while (File.Exists(destFile) && FileLock.IsFileLocked(destFile) == true)
                {
                    if (!CoreFactory.CreateUserCommunicator().Question("Dokument", $"Das Dokument '{destFile}' ist noch im Zugriff. Bitte schließen Sie das Dokument.\r\n\r\nErneut prüfen?"))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Keeps asking while the licence manager reports more than one computer. The count is
        /// re-read after each answer, so a yes only passes once the other computers are really
        /// gone.
        /// </summary>
        private bool PrüfenObNurEinGEObüroGeöffnetIst()
        {
            while (lizenzManager.Computers.Length > 1)
            {
                if (!CoreFactory.CreateUserCommunicator().Question("Dokumentablage", "Um diesen Schritt durchführen zu können, muss auf allen anderen Rechnern GEObüro geschlossen sein.\r\n\r\nWurde auf allen anderen Rechnern GEObüro beendet?"))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Selects the complement of the database-to-file query: print-list documents whose ids are
        /// not in DokumentIdsWhereFsDatenExistView.
        /// </summary>
        private void VerschiebeDokumenteVonDateiInDatenbankAblage()
        {
            var query = @"
select DISTINCT gbdruckliste.#dokument ID, convert(varchar, gbdokument.id)+Dokumenttyp Datei
from gbdruckliste 
join gbdokument on gbdruckliste.#dokument=gbdokument.id
WHERE gbdokument.id NOT IN (select #dokument FROM DokumentIdsWhereFsDatenExistView);
";

            using (var table = new DataTable())
            {
                using (var adapter = dbConnector.CreateDataAdapter(query, (adapter) => { adapter.SelectCommand.CommandTimeout = 0; }))
                {
                    adapter.Fill(table);
                }
                // && stops at the first false result, so the lock check only sees rows that
                // survived the missing-file pass, and the instance check runs last.
                if (EntferneFehlendeDateien(table) && PrüfenObDateienGeöffnetSind(table) && PrüfenObNurEinGEObüroGeöffnetIst())
                {
                    foreach (DataRow row in table.Rows)
                    {
                        // A row's error stops the move and reaches the caller, which reports it;
                        // the source file of the failed row is kept.
                        try
                        {
                            int id = (int)row["ID"];
                            var dokument = DokumentenManagement.Instance.DokumentRepository.GetDokument(id, false);
                            var sourceFile = DokumentenManagement.Instance.DateiAblage.TryToWriteToFile(dokument);
                            DokumentenManagement.Instance.DatenbankAblage.InsertDokumentContent(id, sourceFile, "Dokument von Datei-Ablage in Datenbank-Ablage verschoben.", DokumentStatus.Read);
                            // The source file is deleted only after its content was inserted into
                            // the database storage.
                            File.Delete(sourceFile);
                        }
                        catch (Exception) { throw; }
                    }
                }
                else
                {
                    // Signals the caller that the user aborted one of the checks; nothing has been
                    // moved at this point.
                    throw new OperationCanceledException();
                }
            }
        }
    }
}
