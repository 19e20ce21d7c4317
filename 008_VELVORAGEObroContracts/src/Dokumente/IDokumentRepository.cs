using System;
using System.Collections.Generic;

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

        // The members below are the ones the program's document management, archives, exports and
        // imports call on the repository.
        void BeginTransaction();
        void Commit();
        void Rollback();
        Dokument GetDokument(int docId, bool info = false);
        int CopyDokument(int docId);
        bool? ExistFileData(int docId);
        int[] GetVorgangDokumentIds(AblageMedium art, DateTime? fromDate = null, DateTime? toDate = null);
        int[] GetLinkedDokumentFrom(int docId);
        AdressInfo GetAdressInfoFrom(int docId);
        AuftragInfo GetAuftragInfoFrom(int docId);
        string GetD3DocId(int docId);
        void SetD3DocId(int docId, string d3DocId);
        void AddToMonitor(int docId, string filePath);
        bool IsMonitored(int docId);
        string GetBenutzerNameMonitoring(int docId);
        void Delete(int docId);
        void DeleteDokumentFromVorgang(int docId);
        void DeleteDokumentFromFileStream(int dokumentId, string filePath, string bemerkung = null);
        void DeleteDrucklistenEintrag(int drucklistenEintragId);
        void DeleteDruckeintragFor(int docId);
        bool ExistDruckeintragFor(int docId);
        int GetDokumentAnzahlInDrucklisteBy(int docID);
        void SetDruckartFor(int docID, int druckartId);
        bool ExistVorgangFor(int docId);
        bool HasUserVorgangsBerechtigung(int docId);
        int GetVorgangsCountFor(int docId);
        int GetVorgangsartFrom(int docId);
        bool IsRechnungsDokument(int docId);
        string GetProgrammpfadFor(int vorgangsartId);
        int InsertDokument(string fileName, string filePath = null, DateTime? datum = null, string bemerkung = null, bool writeToFileStream = true);
        void UpdateDokument(int docId, string druckartID);
        int? UpdateDokument(int dokumentInfoId, DokumentStatus status, string bemerkung, string filePath, bool writeToFileStream);
        int? UpdateDokumentInfo(int docId, DokumentStatus status, string bemerkung);
        int InsertDokument(string name, string typ, string filePath, DateTime? datum = null, string bemerkung = null, bool writeToFileStream = true);
        DateTime GetErzeugt(int docId);
        string GetExtension(int docId);
        void RemoveFromMonitor(string filePath);
        void SetDruckDokumentAktiv(int dokumentId, bool aktiv);
        void DeleteIfTempFile(string path);
        int Add(string fileName);
        int Add(string name, string typ);
        IEnumerable<int> GetDruckDokumentIds();
    }
}
