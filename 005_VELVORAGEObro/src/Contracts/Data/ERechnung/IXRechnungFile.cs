namespace VELVORA.GEObüro.Contracts.Data.ERechnung
{
    /// <summary>
    /// A file that goes with an e-invoice: an attachment read from the invoice, a document from the
    /// document store or a file from disk. Name is shown in the list, Pfad is the file on disk.
    /// </summary>
    public interface IXRechnungFile
    {
        string Name { get; set; }

        string Pfad { get; set; }

        XRechnungFileType Typ { get; set; }

        /// <summary>
        /// Set only for documents from the document store.
        /// </summary>
        int? DokumentId { get; set; }
    }
}
