/*
 * Declares the entry point for the program's documents. Info gives the settings,
 * DokumentRepository the row access, and three filing stores are offered: DokumentAblage beside
 * the named DatenbankAblage and DateiAblage. Callers open documents, get local file paths, move
 * documents between print list and store, and update or delete them, all by document ID.
 */
using System;

namespace VELVORA.GEObüro.Contracts.Dokumente
{
    /// <summary>
    /// Opens, files and updates the documents of the program.
    /// </summary>
    public interface IDokumentenManagement
    {
        IDokumentenManagementInfo Info { get; }
        IDokumentRepository DokumentRepository { get; }
        IDokumentAblage DokumentAblage { get; }
        IDokumentAblage DatenbankAblage { get; }
        IDokumentAblage DateiAblage { get; }

        bool IsOpenAllowed(int docId);
        bool OpenDokument(int docId, bool useInfo = false, bool forceLizenz = true);

        /// <summary>A local file of the document to read or, with writeable, to edit.</summary>
        string GetDokumentFilePath(int elemId, bool writeable = true, bool useInfo = false, string bemerkung = null);

        void RemoveFromDrucklisteAndSendToAblage(int drucklisteID, int docID, int? druckartID = null);
        int CopyToPrintJob(int docId);
        /// <summary>
        /// Both adders return a nullable ID and take a callback, matching IDokumentAblage.Insert,
        /// which hands the ID out as soon as it exists.
        /// </summary>
        int? AddAsPrintJob(string fileName, string bemerkung, bool deleteAfterArchive = false, DateTime? datum = null, Action<int?> onAfterDokumentIdCreated = null);
        int? AddToAblage(string fileName, bool deleteAfterArchive = false, DateTime? datum = null, Action<int?> onAfterDokumentIdCreated = null);
        /// <summary>
        /// Status defaults to Druckauftrag, the same default as
        /// IDokumentAblage.InsertDokumentContent.
        /// </summary>
        void Update(int docId, string filePath, string bemerkung = null, DokumentStatus dokumentStatus = DokumentStatus.Druckauftrag);
        void UpdateDokumentInfos(int docId);
        void Delete(int docId);
    }
}
