namespace VELVORA.GEObüro.Contracts.Dokumente
{
    /// <summary>
    /// Reads and writes the rows of the document store (GBDokument, GBDokumentInfo).
    /// </summary>
    public interface IDokumentRepository
    {
        /// <summary>Name and extension of the stored document.</summary>
        string GetDateiname(int docId);

        /// <summary>Stores the version of dokumentInfoId again as the current one.</summary>
        void CopyDokumentInfo(int dokumentInfoId, string bemerkung);

        /// <summary>Name and extension of the stored document as a valid file name.</summary>
        string GetFileNameFor(int docId);
    }
}
