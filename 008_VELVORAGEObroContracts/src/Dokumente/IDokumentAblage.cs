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
    }
}
