namespace VELVORA.GEObüro.Contracts.Dokumente
{
    /// <summary>
    /// Puts documents on the print list (GBDruckliste).
    /// </summary>
    public interface IDruckManager
    {
        bool IsInDruckliste(int dokumentId);
        void Drucke(object docID, object auftragsID, object adressID);

        /// <summary>
        /// Adds a print job for the document. Without druckart the document's own print type is
        /// taken; ansichtTyp is the job state ("B" print, "E" only list, "Z" left open).
        /// </summary>
        void AddDruckAuftrag(object objTypeId, string druckart = null, object auftragsId = null, object adressId = null, string ansichtTyp = null, bool archivieren = false);

        /// <summary>
        /// As above; with sofortLöschen the printed file is deleted right after printing.
        /// </summary>
        void AddDruckAuftrag(object objTypeId, string druckart, object auftragsId, object adressId, string ansichtTyp, bool archivieren, bool sofortLöschen);

        int GetDruckId(int docId);
        int CopyDruckDokument(int srcDokId, int destDokId);
        void SetAdressId(int druckId, int adressId);
    }
}
