using System;

namespace VELVORA.GEObüro.Contracts.Dokumente
{
    /// <summary>
    /// One place documents are filed in (database, file share, archive system).
    /// </summary>
    public interface IDokumentAblage
    {
        /// <summary>
        /// Files the document and returns its ID; onAfterDokumentIdCreated gets the ID as soon as
        /// it exists.
        /// </summary>
        int? Insert(string filePath, string name, string typ, bool isTemporary, string bemerkung, Action<int?> onAfterDokumentIdCreated);
        int? Insert(string filePath, string name, string typ, bool isTemporary, DateTime erzeugt, string bemerkung, Action<int?> onAfterDokumentIdCreated);

        /// <summary>
        /// Stores the file's content for an existing document.
        /// </summary>
        void InsertDokumentContent(int docID, string filePath, string bemerkung = null, DokumentStatus dokumentStatus = DokumentStatus.Druckauftrag);

        /// <summary>
        /// Writes the document's content to a file and returns its path.
        /// </summary>
        string TryToWriteToFile(Dokument dokument);

        void UpdateDokumentInfos(int docId);
        void Remove(Dokument dokument, string filePath);
        string CreateFilePathFor(int docId, string endung);
        void Delete(int docId);
    }
}
