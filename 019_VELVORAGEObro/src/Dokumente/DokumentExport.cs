/*
 * Moves the documents referenced by the print list between database storage and file storage when
 * the chosen storage medium changes. The public method works out the direction and calls one of
 * two private routines. Each routine loads the affected document ids with a query without a
 * timeout. Going to file storage, each document's content is copied into the file storage and then
 * removed from the database file stream. Going to database storage, the user can skip missing
 * files, must close locked files and must close the program on other computers; after that, each
 * file is imported and deleted, and a refusal at any step throws OperationCanceledException.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.Core.Forms;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Domain;

namespace VELVORA.GEObüro.Dokumente
{
    public class DokumentExport
    {
        private readonly IDbConnector dbConnector;
        private readonly ILizenzManager lizenzManager;

        public DokumentExport(IDbConnector dbConnector, ILizenzManager lizenzManager)
        {
            this.lizenzManager = lizenzManager;
            this.dbConnector = dbConnector;
        }

        /// <summary>
        /// A move happens only when the medium changes and either the old or the new medium is
        /// Datei. Equal values do nothing, and so does a change between two media that are both not
        /// Datei. The new medium being Datei picks the database-to-file direction; otherwise the
        /// file-to-database direction runs.
        /// </summary>
        public void VerschiebenDerDruckdokumenteBeiAblagenÄnderung(AblageMedium dokumentAblageZiel, AblageMedium dokumentAblageZielAlt)
        {
            if (dokumentAblageZielAlt != dokumentAblageZiel)
            {
                if (dokumentAblageZielAlt == AblageMedium.Datei || dokumentAblageZiel == AblageMedium.Datei)
                {
                    if (dokumentAblageZiel == AblageMedium.Datei)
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
            var repository = DokumentenManagement.Instance.DokumentRepository;

            // Selects each distinct print-list document whose id appears in
            // DokumentIdsWhereFsDatenExistView, with ID and a Datei column built from the id and
            // Dokumenttyp.
            var statement = @"
select DISTINCT gbdruckliste.#dokument ID, convert(varchar, gbdokument.id)+Dokumenttyp Datei
from gbdruckliste 
join gbdokument on gbdruckliste.#dokument=gbdokument.id
WHERE gbdokument.id IN (select #dokument FROM DokumentIdsWhereFsDatenExistView);
";


            var table = new DataTable();

            // A CommandTimeout of 0 lets the select run without a time limit, so large document
            // tables are not cut off.
            using (var adapter = this.dbConnector.CreateDataAdapter(statement, adapter1 => { adapter1.SelectCommand.CommandTimeout = 0;},null))
            {
                adapter.Fill(table);
            }

            foreach (DataRow row in table.Rows)
            {
                var id = (int)row["ID"];

                var dok = DokumentenManagement.Instance.DokumentRepository.GetDokument(id, false);
                // The database storage supplies a file path for the document, and that file is the
                // source for the insert into the file storage below.
                var f3 = DokumentenManagement.Instance.DatenbankAblage.TryToWriteToFile(dok);

                DokumentenManagement.Instance.DateiAblage.InsertDokumentContent(id, f3, "Kopiert",
                    DokumentStatus.Auszüge);

                // Deletion comes after the insert, so a failing insert throws before the database
                // copy is removed.
                repository.DeleteDokumentFromFileStream(id, dok.Daten,
                    "Dokument von Datenbank-Ablage in die Datei-Ablage verschoben.");
            }
        }

        /// <summary>
        /// Returns false as soon as the user declines to skip a missing file, leaving the later
        /// rows untouched. Iterating the array from table.Select() rather than table.Rows lets rows
        /// be removed from the table inside the loop.
        /// </summary>
        private bool EntferneFehlendeDateien(DataTable table)
        {
            foreach (DataRow row in table.Select())
            {
                var id = (int)row["ID"];

                var dok = DokumentenManagement.Instance.DokumentRepository.GetDokument(id, false);
                var filePath = DokumentenManagement.Instance.DateiAblage.TryToWriteToFile(dok);

                if (!File.Exists(filePath))
                {
                    var user = CoreFactory.CreateUserCommunicator(null);

                    if (string.IsNullOrEmpty(filePath))
                    {
                        // When no path came back, the expected path is built only so the message
                        // can name a file.
                        filePath = DokumentenManagement.Instance.DateiAblage.CreateFilePathFor(dok.Id, dok.Endung);
                    }

                    if (!user.Question("Dokument", "Die Datei '" + filePath + "' konnte nicht gefunden werden.\r\n\r\nImport dieser Datei überspringen?", true))
                    {
                        return false;
                    }

                    table.Rows.Remove(row);
                }
            }

            return true;
        }

        /// <summary>
        /// For each document whose file exists, it keeps asking while the file is locked and
        /// returns false when the user stops retrying.
        /// </summary>
        private bool PrüfenObDateienGeöffnetSind(DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                var id = (int)row["ID"];

                var dok = DokumentenManagement.Instance.DokumentRepository.GetDokument(id, false);
                var filePath = DokumentenManagement.Instance.DateiAblage.TryToWriteToFile(dok);

                while (File.Exists(filePath) && FileLock.IsFileLocked(filePath))
                {
                    var user = CoreFactory.CreateUserCommunicator(null);
                    if (!user.Question("Dokument", "Das Dokument '" + filePath + "' ist noch im Zugriff. Bitte schließen Sie das Dokument.\r\n\r\nErneut prüfen?", true))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private bool PrüfenObNurEinGEObüroGeöffnetIst()
        {
            // Computers is read again on each pass, so the loop ends once at most one computer is
            // listed or the user declines.
            while (this.lizenzManager.Computers.Length > 1)
            {
                var user = CoreFactory.CreateUserCommunicator(null);
                if (!user.Question("Dokumentablage", "Um diesen Schritt durchführen zu können, muss auf allen anderen Rechnern GEObüro geschlossen sein.\r\n\r\nWurde auf allen anderen Rechnern GEObüro beendet?", true))
                {
                    return false;
                }
            }

            return true;
        }

        private void VerschiebeDokumenteVonDateiInDatenbankAblage()
        {
            var statement = @"
select DISTINCT gbdruckliste.#dokument ID, convert(varchar, gbdokument.id)+Dokumenttyp Datei
from gbdruckliste 
join gbdokument on gbdruckliste.#dokument=gbdokument.id
WHERE gbdokument.id NOT IN (select #dokument FROM DokumentIdsWhereFsDatenExistView);
";
            var table = new DataTable();

            using (var adapter = this.dbConnector.CreateDataAdapter(statement, adapter1 => { adapter1.SelectCommand.CommandTimeout = 0;},null))
            {
                adapter.Fill(table);
            }

            // Missing files are dropped first, so the lock check and the import only see rows
            // whose files exist.
            if (!this.EntferneFehlendeDateien(table))
            {
                throw new OperationCanceledException();
            }

            if (!this.PrüfenObDateienGeöffnetSind(table))
            {
                throw new OperationCanceledException();
            }

            if (this.PrüfenObNurEinGEObüroGeöffnetIst())
            {
                foreach (DataRow row in table.Rows)
                {
                    try
                    {
                        var id = (int)row["ID"];

                        var dok = DokumentenManagement.Instance.DokumentRepository.GetDokument(id, false);
                        var filePath = DokumentenManagement.Instance.DateiAblage.TryToWriteToFile(dok);

                        DokumentenManagement.Instance.DatenbankAblage.InsertDokumentContent(id, filePath,
                            "Dokument von Datei-Ablage in Datenbank-Ablage verschoben.", DokumentStatus.Auszüge);

                        // The file is deleted only after its content was inserted into the
                        // database storage. An exception stops the loop, and rows handled before
                        // it stay moved.
                        File.Delete(filePath);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            else
            {
                throw new OperationCanceledException();
            }
        }
    }
}
