/*
 * Stores documents through a document repository. The Insert overloads create a record, invoke an
 * optional callback with the new ID and can then delete the source file. InsertDokumentContent
 * updates an existing record, and both it and Insert pass the DatenSpeicherung flag as the last
 * repository argument. TryToWriteToFile moves a document's temporary file to a fresh path in the
 * cache directory and points the document at the moved file. Remove and Delete forward to the
 * repository.
 */
using System;
using System.IO;
using VELVORA.Core.Contracts;
using VELVORA.Core.Exceptions;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Contracts.Dokumente;

namespace VELVORA.GEObüro.Dokumente
{
    public class DatenbankAblage : IDokumentAblage
    {
        private readonly IDokumentRepository dokumentRepository;
        private readonly IUserCommunicator userCommunicator;
        /// <summary>
        /// Supplies the cache directory used by CreateFilePathFor and the size limit in megabytes
        /// used by VerifyFileSize.
        /// </summary>
        private readonly IDokumentenManagementInfo parameter;

        public IDokumentRepository DokumentRepository { get { return dokumentRepository; } }

        /// <summary>
        /// Defaults to true and is passed as the final flag to both InsertDokument and
        /// UpdateDokument; DokumentenManagement passes that UpdateDokument argument by the name
        /// writeToFileStream.
        /// </summary>
        public bool DatenSpeicherung { get; set; } = true;

        public DatenbankAblage(IDokumentRepository dokumentRepository, IUserCommunicator userCommunicator, IDokumentenManagementInfo parameter)
        {
            this.parameter = parameter;
            this.userCommunicator = userCommunicator;
            this.dokumentRepository = dokumentRepository;
        }

        public int? Insert(string filePath, string name, string typ, bool deleteAfterArchive, string bemerkung, Action<int?> onAfterDokumentIdCreated)
        {
            // Stamps the record with the local DateTime.Now; callers that need another creation
            // time use the overload below.
            return Insert(filePath, name, typ, deleteAfterArchive, DateTime.Now, bemerkung, onAfterDokumentIdCreated);
        }

        private byte[] GetDateiDaten(string filePath)
        {
            // The size check runs before reading, so an oversized file throws IOException before
            // any bytes are loaded.
            VerifyFileSize(filePath);

            return FileEx.ReadAllBytes(filePath);
        }

        private void VerifyFileSize(string filePath)
        {
            var fileInfo = new FileInfo(filePath);

            // The comparison is strict: a file whose converted size equals MaxDateiGröße passes,
            // and only a larger one throws.
            if (fileInfo.Length.InMegaByte() > parameter.MaxDateiGröße)
                throw new IOException($"Die Datei '{filePath}' ist größer als die festgelegte Maximalgröße ({parameter.MaxDateiGröße} MB) und kann deshalb nicht in die Datenbank gespeichert werden.\r\nVerschieben Sie die Datei in das entsprechende techn. Datenverzeichnis oder passen Sie die maximale Dateigröße in den GEObüro-Einstellungen an.");
        }

        /// <summary>
        /// The repository receives only the path, not the file content. The callback runs before
        /// the optional delete, so the source file still exists while it executes. If
        /// InsertDokument throws, nothing is deleted.
        /// </summary>
        public int? Insert(string filePath, string name, string typ, bool deleteAfterArchive, DateTime erzeugt, string bemerkung, Action<int?> onAfterDokumentIdCreated)
        {
            var docID = DokumentRepository.InsertDokument(name, typ, filePath, erzeugt, bemerkung, DatenSpeicherung);
            // The callback receives the ID even when it is null.
            onAfterDokumentIdCreated?.Invoke(docID);

            if (deleteAfterArchive)
                File.Delete(filePath);

            return docID;
        }

        public void InsertDokumentContent(int docID, string filePath, string bemerkung = null, DokumentStatus dokumentStatus = DokumentStatus.Druckauftrag)
        {
            // When no status is given, the status defaults to Druckauftrag.
            DokumentRepository.UpdateDokument(docID, dokumentStatus, bemerkung, filePath, DatenSpeicherung);
        }

        public string TryToWriteToFile(Dokument dokument)
        {
            // The path is a newly generated GUID name, so it does not depend on the document's ID.
            string filePath = GetFilePathFor(dokument);

            // The target is cleared first because File.Move throws when the destination already
            // exists.
            VerifyExist(filePath);

            if (dokument.TempFile != null)
            {
                File.Move(dokument.TempFile.FilePath, filePath);

                // The document's temp-file reference is replaced so that later callers see the
                // moved location rather than the old temp path.
                DokumentTempFile tempFile = new DokumentTempFile(filePath, true);

                dokument.SetTempFile(tempFile);
            }

            // When the document has no temp file, nothing is written and the returned path may not
            // exist; callers check File.Exists.
            return filePath;
        }

        public void VerifyExist(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    // The read-only attribute is cleared first because File.Delete refuses
                    // read-only files.
                    File.SetAttributes(filePath, FileAttributes.Normal);
                    File.Delete(filePath);
                }
            }
            catch (IOException)
            {
                userCommunicator.Info("Datei Öffnen", $"Die Datei '{filePath}' ist bereits geöffnet oder schreibgeschützt.");

                // Only an IOException produces the user message, and it is rethrown with its
                // original stack trace.
                throw;
            }
        }

        /// <summary>
        /// This is intentionally empty for this storage target.
        /// </summary>
        public void UpdateDokumentInfos(int docId)
        {
        }

        public void Remove(Dokument dokument, string filePath)
        {
            DokumentRepository.DeleteDokumentFromFileStream(dokument.Id, filePath, "Verschoben in Ablage");
        }

        public string GetFilePathFor(Dokument dokument)
        {
            // Only the extension matters, because CreateFilePathFor ignores docId.
            return CreateFilePathFor(dokument.Id, dokument.Endung);
        }

        public string CreateFilePathFor(int docId, string endung)
        {
            // A new GUID is generated on every call. For example, with Endung ".pdf" the result is
            // "<cache>\<guid>.pdf". The extension must carry its own dot, since nothing separates
            // it from the GUID.
            return Path.Combine(parameter.DokumentenCachePath, Guid.NewGuid() + endung);
        }

        public void Delete(int docId)
        {
            DokumentRepository.Delete(docId);
        }
    }
}
