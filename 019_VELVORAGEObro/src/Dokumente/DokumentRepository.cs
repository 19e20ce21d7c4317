/*
 * Stores and reads documents and their revisions in a SQL database through the injected connector.
 * A GBDokument row holds name, extension, creation time, print type and an external D3 id, and
 * each GBDokumentInfo row is one revision carrying status, remark, signature and, optionally, the
 * file bytes. Writes funnel into UpdateDokument, which signs the bytes, compares the signature
 * with the newest revision holding data, refuses while the document is monitored, may prompt for a
 * remark, and then inserts the revision and bytes inside one transaction. Other methods tie
 * documents to GBVorgang rows, print-list entries and monitor entries that mark a document as open
 * for editing.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Contracts.Services;
using VELVORA.Core.Data;
using VELVORA.Core.Extensions;
using VELVORA.Core.IO;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Data.Queries;
using VELVORA.GEObüro.DAL;
using VELVORA.GEObüro.IO;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Dokumente
{
    public class DokumentRepository : IDokumentRepository
    {
        private readonly IAdressDataManager adressDataManager;
        private readonly IDbConnector connector;
        /// <summary>
        /// Longest name kept; GetName and SetDokumentName cut anything longer, so a 300-character
        /// name is stored as its first 255 characters.
        /// </summary>
        private const ushort nameFieldLength = 255;
        private readonly IInputService<string> inputService;
        /// <summary>
        /// Extra Vorgangsart id that IsZahlungsvorgang counts in addition to the fixed range 2 to
        /// 9.
        /// </summary>
        private readonly int eingangsrechnungVorgangsartId;

        public IDokumentenManagementInfo DokumentenManagementInfo { get; }

        public DokumentRepository(IDbConnector connector, IDokumentenManagementInfo dokumentenManagementInfo,
            IAdressDataManager adressDataManager, IInputService<string> inputService, int eingangsrechnungVorgangsartId)
        {
            this.eingangsrechnungVorgangsartId = eingangsrechnungVorgangsartId;
            this.inputService = inputService;
            this.adressDataManager = adressDataManager;
            DokumentenManagementInfo = dokumentenManagementInfo;
            this.connector = connector;
        }

        public void BeginTransaction()
        {
            connector.BeginTransaction();
        }

        public void Commit()
        {
            connector.CommitTransaction();
        }

        public void Rollback()
        {
            connector.RollbackTransaction();
        }

        /// <summary>
        /// Reads the bare file name as a document id, so a path ending in 4711.pdf yields 4711. A
        /// name that is not an integer, such as brief.pdf, yields 0.
        /// </summary>
        public int GetDokumentIdFrom(string fileName)
        {
            if(Int32.TryParse(System.IO.Path.GetFileNameWithoutExtension(fileName), out var docID))
            {
                return docID;
            }
            else { return 0; }
        }

        /// <summary>
        /// The id is a revision id, so GetDokument runs in revision mode and returns the owning
        /// document. The new Kopiert revision gets that document's best stored bytes, or an empty
        /// array. Bytes are only written again when data existed.
        /// </summary>
        public void CopyDokumentInfo(int dokumentInfoId, string bemerkung)
        {
            var dokument = GetDokument(dokumentInfoId, true);
            if (dokument != null)
            {
                UpdateDokument(dokument.Id, DokumentStatus.Kopiert, bemerkung,
                    dokument.Daten ?? new byte[] { }, dokument.Daten != null);
            }
        }

        /// <summary>
        /// Clones the GBDokument row with a fresh creation time in Central European time and no D3
        /// id. It then copies a single revision into the clone: the newest one that is either
        /// Geschrieben or has stored data. If no revision qualifies, the clone is left without any
        /// revision.
        /// </summary>
        public int CopyDokument(int docId)
        {
            var cmd = $@"
INSERT INTO [dbo].[GBDokument]
           ([Name]
           ,[Dokumenttyp]
           ,[#Druckart]
           ,[erzeugt]
           ,[D3_doc_id]
           ,[#Auftrag#FolgeAuftrag]
           ,[#Vorgangsart#FolgeVorgangsart]
           ,[#Adresse#FolgeAdresse])
SELECT [Name]
           ,[Dokumenttyp]
           ,[#Druckart]
           ,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')" + $@"
           ,NULL [D3_doc_id]
           ,[#Auftrag#FolgeAuftrag]
           ,[#Vorgangsart#FolgeVorgangsart]
           ,[#Adresse#FolgeAdresse]
FROM [dbo].[GBDokument]
WHERE ID = {docId};
SELECT coalesce(Scope_Identity(),@@IDENTITY);
";
            // The identity of the cloned row is needed below as the #Dokument of the copied
            // revision.
            var newID = connector.ExecuteScalar<int>(cmd);

            // The copied revision is marked Kopiert and belongs to the current user. Its remark
            // names the source revision, for example "kopiert von ID=812".
            cmd = $@"
INSERT INTO [dbo].[GBDokumentInfo]
           ([#Status]
           ,[Bemerkung]
           ,[_FSDaten]
					 ,[Compressed]
           ,[Signatur]
           ,[#Benutzer]
           ,[#Dokument]
					 ,[Dokumenttyp])
SELECT TOP 1 {(int)DokumentStatus.Kopiert} as #Status
           ,'kopiert von ID=' + cast(ID as varchar) [Bemerkung]
           ,[_FSDaten]
					 ,[Compressed]
           ,[Signatur]
           ,{DokumentenManagementInfo.UserId} [#Benutzer]
           ,{newID} [#Dokument]
					 ,[Dokumenttyp]
FROM GBDokumentInfo
left join DokumentInfoIdsWhereFsDatenExistView d ON GBDokumentInfo.ID=d.#DokumentInfo
WHERE #Dokument={docId} AND (#Status = {(int)DokumentStatus.Geschrieben} OR d.#DokumentInfo IS NOT NULL)
ORDER BY ID desc;
";
            connector.ExecuteNonQuery(cmd);

            return newID;
        }

        /// <summary>
        /// Adds a Gelöscht revision without stored data first, then clears data and type on every
        /// revision of the document. The passed bytes only feed that revision's signature.
        /// </summary>
        public void DeleteDokumentFromFileStream(int docId, byte[] daten, string bemerkung = null)
        {
            var cmd = $@"
update GBDokumentInfo
set _FSDaten=null, [Dokumenttyp]=NULL
where #Dokument={docId};
";
            // writeToFileStream is false, so the new Gelöscht revision is only a signed log entry.
            // UpdateDokument throws here if the document is monitored. The update that follows
            // also clears that new row, since it covers every revision of the document.
            UpdateDokument(docId, DokumentStatus.Gelöscht, bemerkung ?? "Dokumentdaten wurden gelöscht", daten, false);
            connector.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Only unlinks the document. The GBVorgang rows stay, whereas DeleteVorgangWhere removes
        /// them.
        /// </summary>
        public void DeleteDokumentFromVorgang(int docId)
        {
            var cmd = $@"
UPDATE gbvorgang
set #dokument=null
where #dokument={docId};
";
            connector.ExecuteNonQuery(cmd);
        }

        public int GetVorgangsCountFor(int docId)
        {
            var cmd = $@"
select count(id)
from gbvorgang
where #dokument={docId}";

            return connector.ExecuteScalar<int>(cmd);
        }

        /// <summary>
        /// TOP 1 has no ORDER BY here. When several Vorgang rows share the document, which
        /// Vorgangsart comes back is not fixed.
        /// </summary>
        public int GetVorgangsartFrom(int docId)
        {
            var cmd = $@"
select TOP 1 #Vorgangsart
from gbvorgang
where #dokument={docId}";

            return connector.ExecuteScalar<int>(cmd);
        }

        /// <summary>
        /// Revisions are deleted before the document row they reference. GBVorgang, GBDruckliste
        /// and monitor rows are left alone; other methods in this class deal with those.
        /// </summary>
        public void Delete(int docId)
        {
            var cmd = $@"
delete from GBDokumentInfo
where #dokument={docId};
delete from GBDokument
where id={docId}";

            connector.ExecuteNonQuery(cmd);
        }

        public void DeleteVorgangWhere(int docId)
        {
            var cmd = $@"
delete from GBVorgang where #dokument={docId}";

            connector.ExecuteNonQuery(cmd);
        }

        public int GetDokumentAnzahlInDrucklisteBy(int docID)
        {
            var cmd = $@"
select count(id) 
from gbdruckliste 
where #Dokument={docID}";

            return connector.ExecuteScalar<int>(cmd);
        }

        public void DeleteDrucklistenEintrag(int drucklisteID)
        {
            var cmd = $@"
delete from GBDruckliste 
where id={drucklisteID}";

            connector.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Returns the current user's group value. HasUserVorgangsBerechtigung pastes it into an
        /// SQL IN list, so it has to be a comma-separated list of Vorgangsart ids.
        /// </summary>
        public string GetVorgangszugriff()
        {
            var cmd = $@"
select Vorgangszugriff 
from GBRechtegruppe 
join GBBenutzer on GBRechtegruppe.ID = GBBenutzer.#Rechtegruppe 
where GBBenutzer.ID = {DokumentenManagementInfo.UserId}";

            return connector.ExecuteScalar<string>(cmd);
        }

        public bool ExistVorgangFor(int docId)
        {
            var cmd = $@"
SELECT Count(ID) Anzahl
FROM GBVorgang
WHERE #Dokument={docId};
";

            return connector.ExecuteScalar<int>(cmd) > 0;
        }

        /// <summary>
        /// A null value (no group value found) means no restriction, so the result is true. With a
        /// value such as "3,5", the result is true only if the document is linked to a Vorgang of
        /// art 3 or 5. A document with no Vorgang at all then yields false.
        /// </summary>
        public bool HasUserVorgangsBerechtigung(int docId)
        {
            var vorgangszugriff = GetVorgangszugriff();
            if (vorgangszugriff != null)
            {
                if (vorgangszugriff == String.Empty)
                {
                    // An empty list would make "IN ()" invalid SQL, so "-1" keeps the statement
                    // valid.
                    vorgangszugriff = "-1";
                }

                var cmd = $@"
select #Vorgangsart
from GBVorgang
where #Dokument={docId} and #Vorgangsart in ({vorgangszugriff})";

                return connector.ExecuteScalar<int?>(cmd).HasValue;
            }

            return true;
        }

        /// <summary>
        /// Matches Vorgangsart values 2 through 9, since both bounds are exclusive.
        /// IsZahlungsvorgang uses the same range plus the configured extra id.
        /// </summary>
        public bool IsRechnungsDokument(int docId)
        {
            var cmd = $@"
select #Vorgangsart 
from GBVorgang 
where #Dokument={docId} and #Vorgangsart>1 And #Vorgangsart<10";

            return connector.ExecuteScalar<int?>(cmd).HasValue;
        }

        /// <summary>
        /// Name plus extension, with every character that is invalid in a file name replaced by
        /// "_". For example, "Plan 3/4" with ".pdf" becomes "Plan 3_4.pdf" because "/" is invalid.
        /// A missing row or a NULL result gives an empty string.
        /// </summary>
        public string GetFileNameFor(int docId)
        {
            var cmd = $@"
SELECT Name + ISNULL(Dokumenttyp,'') as Name 
FROM GBDokument 
WHERE ID = {docId}";

            var fileName = connector.ExecuteScalar<string>(cmd) ?? string.Empty;
            fileName = string.Join("_", fileName.Split(Path.GetInvalidFileNameChars()));
            return fileName;
        }

        /// <summary>
        /// Runs the query on a connection created just for this call and collects the first column
        /// of each row. That column must be a non-null int, or the cast throws.
        /// </summary>
        private int[] GetIdsFrom(string select)
        {
            var ids = new List<int>();
            using (var conn = connector.CreateConnection())
            {
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = select;
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            ids.Add((int)reader[0]);
                        }
                    }
                }
            }
            return ids.ToArray();
        }

        /// <summary>
        /// Selects each document linked to at least one Vorgang (DISTINCT removes duplicates from
        /// multiple links), excluding documents that are on the print list. The medium then narrows
        /// the set by stored data and D3 id.
        /// </summary>
        public int[] GetVorgangDokumentIds(AblageMedium art, DateTime? fromDate = null, DateTime? toDate = null)
        {
            var cmd = $@"
SELECT distinct GBDokument.ID
FROM GBDokument
LEFT JOIN DokumentIdsWhereFsDatenExistView d ON d.#Dokument=GBDokument.ID
INNER JOIN GBVorgang ON GBVorgang.#Dokument = GBDokument.ID";
            var conditionBuilder = new ConditionBuilder();
            conditionBuilder.AddBedingung("GBDokument.ID NOT IN (SELECT #Dokument FROM GBDruckliste)");
            switch (art)
            {
                // Only documents whose revisions hold stored data.
                case AblageMedium.DateiOhneSafe:
                    conditionBuilder.AddBedingung("d.#Dokument IS NOT NULL");
                    break;
                // Both filesystem variants mean: no stored data and no D3 id.
                case AblageMedium.DateisystemSafe:
                case AblageMedium.DateisystemOhneSafe:
                    conditionBuilder.AddBedingung("d.#Dokument IS NULL");
                    conditionBuilder.AddBedingung($"D3_doc_id IS NULL");
                    break;
                // Safe means no stored data but a D3 id is set. SetD3DocId stores null as an empty
                // string, which still counts as NOT NULL here.
                case AblageMedium.Safe:
                    conditionBuilder.AddBedingung("d.#Dokument IS NULL");
                    conditionBuilder.AddBedingung($"D3_doc_id IS NOT NULL");
                    break;
                case AblageMedium.Alle:
                default:
                    conditionBuilder.AddBedingung("1=1");
                    break;
            }

            // The date bounds form a half-open interval: erzeugt >= fromDate and erzeugt < toDate.
            // Either bound may be omitted.
            if (fromDate.HasValue)
            {
                conditionBuilder.AddBedingung($"GBDokument.erzeugt >= '{fromDate.Value.ToIso8601()}'");
            }
            if (toDate.HasValue)
            {
                conditionBuilder.AddBedingung($"GBDokument.erzeugt < '{toDate.Value.ToIso8601()}'");
            }

            cmd = cmd + " WHERE (" + conditionBuilder.ToConditionWithAND() + ");";

            return GetIdsFrom(cmd);
        }

        /// <summary>
        /// When info is false, docId is a document id. When info is true, it is a revision id, and
        /// the query looks at revisions of that document with the same signature. The returned
        /// Dokument always carries the document id read from column 9.
        /// </summary>
        public Dokument GetDokument(int docId, bool info = false)
        {
            var cmd = GetSelectForDokument(docId, info);

            using (var command = connector.CreateCommand(cmd))
            {
                using (var reader = command.ExecuteReader())
                {
                    // Read's result is not checked. Columns are read by position and must follow
                    // the SELECT order in GetSelectForDokument.
                    reader.Read();
                    var isCompressed = (reader[8] as bool?).GetValueOrDefault();
                    var daten = reader[2] as byte[];
                    // The Compressed flag is set by UpdateGBDokumentInfo, which zips the bytes on
                    // write. This is the reverse step, and it uses the configured temp path.
                    if (isCompressed && daten != null)
                    {
                        daten = Zip.DeCompress(daten, DokumentenManagementInfo.TempPfad);
                    }

                    var name = reader[0] as string;
                    var docTyp = reader[1] as string;
                    var datum = reader[3] as DateTime?;
                    var d3DocId = reader[4] as string;
                    var druckartId = reader[5] as int?;
                    string druckartString = druckartId.HasValue ? druckartId.Value.ToString() : null;
                    var bemerkung = reader[6] as string;
                    var dokumentInfoId = reader[7] as int?;
                    // In revision mode the argument was a revision id, so it is replaced by the
                    // document id.
                    docId = (int)reader[9];
                    var result = new Dokument(docId, docTyp, dokumentInfoId, name, datum, daten, d3DocId, druckartString, bemerkung);
                    return result;
                }
            }
        }

        /// <summary>
        /// In revision mode, the signature test goes into the LEFT JOIN's ON clause. That limits
        /// which revisions join, not which documents match. Ordering puts a revision with data
        /// first and the newest after that, so a document with no revisions still returns one row
        /// with null revision fields.
        /// </summary>
        string GetSelectForDokument(int docId, bool info)
        {
            var cond = "";
            var join = "";
            if (info)
            {
                join = $" AND gbdokumentInfo.Signatur=(SELECT Signatur FROM GBDokumentInfo WHERE ID={docId})";
                cond = $"gbdokument.id = (SELECT #dokument FROM GBDokumentInfo WHERE ID={docId})";
            }
            else
            {
                cond = $"gbdokument.id ={docId} ";
            }

            return $@"
SELECT TOP 1 gbdokument.name, gbdokument.dokumenttyp, gbdokumentInfo._FsDaten,
	gbdokument.erzeugt Datum,
	gbdokument.d3_doc_id,
	gbdokument.#Druckart,
	gbdokumentInfo.Bemerkung Bemerkung,
	GBDokumentInfo.ID #DokumentInfo,
	gbdokumentInfo.Compressed Compressed ,
	gbdokument.Id #Dokument
from gbdokument 
left join gbdokumentInfo on gbdokumentInfo.#dokument=gbdokument.ID {join}
WHERE {cond} 
ORDER BY CASE WHEN _FSDaten IS NOT NULL THEN 0 ELSE 1 END, gbdokumentInfo.ID DESC;
";
        }

        /// <summary>
        /// An empty print type defaults to "1". The update has to touch exactly one row, otherwise
        /// it throws, which also covers an unknown docId.
        /// </summary>
        public void UpdateDokument(int docId, string druckartID)
        {
            if (string.IsNullOrEmpty(druckartID))
            {
                druckartID = "1";
            }

            var cmd = $@"
update gbdokument 
set #Druckart=? 
where id=?";

            var affected = connector.ExecuteNonQuery(cmd, druckartID, docId);
            if (affected != 1)
            {
                throw new Exception(ml.ml_string(2315, "Dokument konnte nicht aktualisiert werden"));
            }
        }

        /// <summary>
        /// Gives true when the document has stored data and false when it has revisions but none
        /// with data. It gives null when it has no revision at all, because the UNION is then
        /// empty. DESC ordering lets the 1 win over the 0.
        /// </summary>
        public bool? ExistFileData(int docId)
        {
            var cmd = $@"
SELECT TOP 1 Exist
FROM (

	Select TOP 1 CAST(1 as int) Exist
	FROM DokumentIdsWhereFsDatenExistView d
	WHERE d.#Dokument={docId}

	UNION ALL

	SELECT TOP 1 cast(0 as int) as Exist
	FROM GBDokumentInfo
	WHERE GBDokumentInfo.#Dokument={docId}

) a order by Exist DESC
";
            return connector.ExecuteScalar<bool?>(cmd);
        }

        /// <summary>
        /// Compares against the signature of the newest revision that has stored data. With no such
        /// revision, lastSignature is null and the result is false.
        /// </summary>
        private bool IsLast(int docId, string signature)
        {
            var cmd = $@"
SELECT TOP 1 Signatur
FROM GBDokumentInfo
join DokumentInfoIdsWhereFsDatenExistView d ON GBDokumentInfo.ID=d.#DokumentInfo
Where #Dokument={docId}
ORDER BY ID DESC
";
            var lastSignature = connector.ExecuteScalar<string>(cmd);

            return signature.Equals(lastSignature);
        }

        /// <summary>
        /// The join is by document, not by revision. It is true when the document has data in some
        /// revision and any of its revisions, with or without data, carries this signature.
        /// </summary>
        private bool ExistSignaturForDocument(int docId, string signature)
        {
            var cmd = $@"
SELECT TOP 1 ID
FROM GBDokumentInfo
JOIN DokumentIdsWhereFsDatenExistView d ON GBDokumentInfo.#Dokument=d.#Dokument
Where GBDokumentInfo.#Dokument=? AND Signatur=? 
ORDER BY ID DESC
";
            var id = connector.ExecuteScalar<int?>(cmd, docId, signature);
            return id.HasValue;
        }

        public int? UpdateDokument(int docId, DokumentStatus status, string bemerkung,
            string filePath, bool writeToFileStream)
        {
            return UpdateDokument(docId, status, bemerkung, FileEx.ReadAllBytes(filePath), writeToFileStream);
        }

        /// <summary>
        /// The core write path; the other overload and InsertDokument end here. It returns the new
        /// revision id, or null when nothing was recorded.
        /// </summary>
        public int? UpdateDokument(int docId, DokumentStatus status, string bemerkung,
            byte[] fileData, bool writeToFileStream)
        {
            if (null == fileData)
            {
                // A revision's signature is always computed from bytes, so even a pure log entry
                // such as Gelöscht needs them.
                throw new InvalidDataException("Es muss immer fileData angegeben werden, da sonst keine Signatur erzeugt werden kann.");
            }

            VerifyFileDataSignatur(docId, fileData, out var signaturData, out var isLastSignaturWithData);

            var exist = ExistSignaturForDocument(docId, signaturData);

            // Saving bytes identical to the newest stored data creates no revision and returns
            // null. This check runs before the monitor check, so an unchanged save succeeds even
            // while the document is monitored.
            if (status == DokumentStatus.Geschrieben && isLastSignaturWithData)
            {
                return null;
            }

            // Bytes are stored only if the caller asks and they are not already the newest stored
            // version. Known bytes that are not the newest, such as a revert, are stored again. A
            // Gelesen revision of the current bytes stores nothing.
            var shallWriteData = writeToFileStream && (!exist || !isLastSignaturWithData);

            // IsMonitored checks every user and machine. The editor's own save is therefore
            // refused until RemoveFromMonitor has run for their file.
            if ((status == DokumentStatus.Geschrieben || status == DokumentStatus.Eingelagert || status == DokumentStatus.Gelöscht)
                && IsMonitored(docId))
            {
                throw new Exception("Das Dokument kann nicht in die Datenbank gespeichert werden, da es derzeit bearbeitet wird. Beenden Sie die Bearbeitung bzw. die Überwachung des Dokuments.");
            }

            if (string.IsNullOrWhiteSpace(bemerkung))
            {
                // A remark given by the caller is never overridden. Prompting happens only for
                // Gelesen and Geschrieben.
                bemerkung = GetBemerkung(docId, status, bemerkung, shallWriteData);
            }

            return InsertIntoGBDokumentInfo(docId, status, bemerkung, fileData, signaturData, shallWriteData);
        }

        /// <summary>
        /// For Gelesen, cancelling the prompt (a null return) throws OperationCanceledException.
        /// For Geschrieben a null is passed on unchanged. For any other status the empty remark is
        /// returned as given. The preset text comes from the user's stored default remark for the
        /// matching column.
        /// </summary>
        string GetBemerkung(int docId, DokumentStatus status, string bemerkung, bool writeData)
        {
            switch (status)
            {
                case DokumentStatus.Gelesen:
                    if (NeedBemerkung(DokumentenManagementInfo.DokumentLesenBemerkung, docId))
                    {
                        var vorbelegung = connector.ExecuteScalar<string>(GetGBDokumentBemerkungSelect("lesen"));
                        var caption = GetFileNameFor(docId);
                        bemerkung = inputService.Input(caption, "Nennen Sie den Grund für das Öffnen des Dokuments:", writeData, vorbelegung);
                        if (bemerkung == null)
                            throw new OperationCanceledException("Eingabe des Lesen-Grundes abgebrochen.");
                    }
                    break;

                case DokumentStatus.Geschrieben:
                    if (NeedBemerkung(DokumentenManagementInfo.DokumentSchreibenBemerkung, docId))
                    {
                        var vorbelegung = connector.ExecuteScalar<string>(GetGBDokumentBemerkungSelect("schreiben"));
                        var caption = GetFileNameFor(docId);
                        bemerkung = inputService.Input(caption, "Nennen Sie den Grund für die Änderung des Dokuments:", true, vorbelegung);
                    }
                    break;
            }
            return bemerkung;
        }

        internal void VerifyFileDataSignatur(int docId, byte[] fileData, out string signaturData, out bool isLastSignaturWithData)
        {
            // The signature is compared with stored signatures, so it has to be computed the same
            // way every time for the same bytes.
            signaturData = Crypt.CreateSignature(fileData);
            isLastSignaturWithData = IsLast(docId, signaturData);
        }

        /// <summary>
        /// Logs a revision without bytes under the fixed missing-signature value. It skips the
        /// signature, monitor and remark logic of UpdateDokument.
        /// </summary>
        public int? UpdateDokumentInfo(int docId, DokumentStatus status, string bemerkung)
        {
            return InsertIntoGBDokumentInfo(docId, status, bemerkung, null, BuchungSigner.MissingSignatureValue, false);
        }

        /// <summary>
        /// The revision row and its bytes are written in one transaction, so a failed byte write
        /// leaves no row without data. Running out of memory on a large file is rolled back and
        /// rethrown with a size message; any other failure is rolled back and rethrown as is.
        /// </summary>
        private int? InsertIntoGBDokumentInfo(int docId, DokumentStatus status, string bemerkung,
            byte[] fileData, string signaturData, bool writeData)
        {
            try
            {
                connector.BeginTransaction();
                var newId = InsertIntoGBDokumentInfo(docId, status, bemerkung, signaturData);

                if (writeData && newId.HasValue)
                {
                    UpdateGBDokumentInfo(fileData, newId.Value);
                }

                connector.CommitTransaction();
                return newId;
            }
            catch (OutOfMemoryException ex)
            {
                connector.RollbackTransaction();
                throw new Exception("Die Datei war zu groß um eingelagert zu werden.", ex);
            }
            catch (Exception)
            {
                connector.RollbackTransaction();
                throw;
            }
        }

        /// <summary>
        /// The revision's Dokumenttyp is only filled for types accepted by the full-text condition
        /// (see the inner insert). Rows without a type get Compressed=1 and their bytes zipped;
        /// typed rows are stored raw. The flag is read back so the same decision drives the byte
        /// write.
        /// </summary>
        private void UpdateGBDokumentInfo(byte[] fileData, int newId)
        {
            var cmd = $@"
UPDATE GBDokumentInfo
SET Compressed=CASE WHEN Dokumenttyp IS NULL THEN 1 ELSE 0 END
WHERE ID={newId};

SELECT Compressed 
FROM GBDokumentInfo
WHERE ID={newId};
";
            var isCompressed = connector.ExecuteScalar<bool>(cmd);

            cmd = $@"
UPDATE GBDokumentInfo
SET _FSDaten=?
WHERE ID={newId}
";
            using (var cmd2 = connector.CreateCommand(cmd))
            {
                // The parameter starts from an empty byte array, then gets its real value. Null
                // data is stored as DBNull.
                var data = connector.CreateParameter(new byte[] { });
                if (null != fileData)
                {
                    data.Value = isCompressed ? Zip.Compress(fileData) : fileData;
                }
                else
                {
                    data.Value = DBNull.Value;
                }
                cmd2.Parameters.Add(data);
                cmd2.ExecuteNonQuery();
            }
        }

        private int? InsertIntoGBDokumentInfo(int docId, DokumentStatus status, string bemerkung,
            string signaturData)
        {
            // The condition is appended right after the ID filter in the subquery. If the
            // document's type fails it, the revision's Dokumenttyp is NULL, which later means
            // compressed storage.
            var docTypConditionIsFile = FulltextIndex.GetINBedingungForDokumenttyp();

            var cmd = $@"
INSERT INTO GBDokumentInfo(#Status,Bemerkung,Signatur,#Benutzer,#Dokument, Dokumenttyp)
VALUES(?,?,?,?,?, (SELECT Dokumenttyp FROM GBDokument WHERE ID={docId}{docTypConditionIsFile}) );

SELECT coalesce(Scope_Identity(),@@IDENTITY);
";

            // The values bind by position to the five ? placeholders: status, remark, signature,
            // user, document.
            return connector.ExecuteScalar<int>(cmd, (int)status, bemerkung, signaturData, DokumentenManagementInfo.UserId, docId);
        }

        /// <summary>
        /// The argument completes a column name. For example, "lesen" reads
        /// #DokumentBemerkung#Dokumentbemerkung_lesen of the current user.
        /// </summary>
        private string GetGBDokumentBemerkungSelect(string benutzerDokumentBemerkungSpalte)
        {
            return $@"
SELECT GBDokumentBemerkung.Name
FROM GBBenutzer
JOIN GBDokumentBemerkung ON GBDokumentBemerkung.ID=GBBenutzer.#DokumentBemerkung#Dokumentbemerkung_{benutzerDokumentBemerkungSpalte}
WHERE GBBenutzer.ID={DokumentenManagementInfo.UserId};";
        }

        /// <summary>
        /// True when a linked Vorgang has art 2 to 9 (BETWEEN is inclusive) or the configured extra
        /// id.
        /// </summary>
        private bool IsZahlungsvorgang(int docId)
        {
            var cmd = $@"
SELECT Count(ID)
FROM GBVorgang
WHERE #dokument={docId} AND (#Vorgangsart between 2 AND 9 OR #Vorgangsart = {eingangsrechnungVorgangsartId})";

            using (var command = connector.CreateCommand(cmd))
            {
                return Convert.ToInt32(command.ExecuteScalar()) > 0;
            }
        }

        /// <summary>
        /// Immer always asks. Zahlungsbeleg asks only for documents with such a Vorgang, and any
        /// other setting never asks. &amp;&amp; binds tighter than ||, so the database is queried
        /// only for Zahlungsbeleg.
        /// </summary>
        private bool NeedBemerkung(BemerkungEingabe eingabe, int docId)
        {
            return eingabe == BemerkungEingabe.Immer ||
                   eingabe == BemerkungEingabe.Zahlungsbeleg && IsZahlungsvorgang(docId);
        }

        public DateTime GetErzeugt(int docId)
        {
            var cmd = $@"
select erzeugt
from gbdokument
where ID={docId}";

            // A missing row returns null, and unboxing null to DateTime throws.
            return (DateTime)connector.CreateCommand(cmd).ExecuteScalar();
        }

        /// <summary>
        /// Unlike GetFileNameFor, this keeps invalid file-name characters. A NULL part is turned
        /// into an empty string.
        /// </summary>
        public string GetDateiname(int docId)
        {
            var cmd = $@"
SELECT ISNULL([Name],'') + ISNULL([Dokumenttyp],'')
  FROM [GBDokument]
where ID={docId}";

            return connector.ExecuteScalar<string>(cmd);
        }

        /// <summary>
        /// Returns the name of a user who is editing some revision of the document. With several
        /// entries, which one is returned is not fixed.
        /// </summary>
        public string GetBenutzerNameMonitoring(int docId)
        {
            var cmd = $@"
SELECT GBBenutzer.Name
FROM GBDokumentMonitor
inner join GBBenutzer on GBDokumentMonitor.#Benutzer#Bearbeiter = GBBenutzer.ID
join GBDokumentInfo on GBDokumentMonitor.#DokumentInfo=GBDokumentInfo.ID
WHERE GBDokumentInfo.#Dokument = {docId}";

            return connector.ExecuteScalar<string>(cmd);
        }

        /// <summary>
        /// A path ending in Plan.pdf gives name "Plan" and type ".pdf". Bytes are read from that
        /// path only when none were passed.
        /// </summary>
        public int InsertDokument(string fileName, byte[] daten = null,
            DateTime? datum = null, string bemerkung = null, bool writeToFileStream = true)
        {
            var name = System.IO.Path.GetFileNameWithoutExtension(fileName);
            var typ = System.IO.Path.GetExtension(fileName);
            if (daten == null)
            {
                daten = FileEx.ReadAllBytes(fileName);
            }

            return InsertDokument(name, typ, daten, datum, bemerkung, writeToFileStream);
        }

        /// <summary>
        /// Creates the GBDokument row, using the local time when no date is given. It then records
        /// the bytes as a Geschrieben revision. The new document has no stored data yet, so that
        /// revision is never skipped, but it may prompt for a remark.
        /// </summary>
        public int InsertDokument(string name, string typ, byte[] daten, DateTime? datum = null,
            string bemerkung = null, bool writeToFileStream = true)
        {
            var cmd = @"
INSERT INTO GBDokument (Name, Dokumenttyp,erzeugt) 
values(?,?,?); SELECT coalesce(Scope_Identity(),@@IDENTITY)";
            if (datum == null)
                datum = DateTime.Now;
            var docId = connector.ExecuteScalar<int>(cmd, GetName(name), GetExtension(typ), datum.Value);
            UpdateDokument(docId, DokumentStatus.Geschrieben, bemerkung, daten, writeToFileStream);
            return docId;
        }

        public void SetDokumentName(int id, string name)
        {
            if (name.Length > nameFieldLength)
            {
                name = name.Substring(0, nameFieldLength);
            }

            var cmd = @"
update gbdokument
set name=?
where id=?";
            connector.ExecuteNonQuery(cmd, name, id);
        }

        /// <summary>
        /// Creates only the GBDokument row, with no revision. The creation time comes from the
        /// database in Central European time.
        /// </summary>
        public int Add(string fileName)
        {
            var name = Path.GetFileNameWithoutExtension(fileName);
            var typ = Path.GetExtension(fileName);
            return Add(name, typ);
        }

        public int Add(string name, string typ)
        {

            name = GetName(name);
            var dokumenttyp = GetExtension(typ);

            var cmd = @"
insert into gbdokument (name, dokumenttyp, erzeugt)
values (?,?,CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time'));
select coalesce(Scope_Identity(),@@IDENTITY);";

            return connector.ExecuteScalar<int>(cmd, name, dokumenttyp);
        }

        /// <summary>
        /// Adds the leading dot when it is missing: "pdf" becomes ".pdf", while ".pdf" and "tar.gz"
        /// stay as they are. Null or empty returns DBNull, which is why the return type is object.
        /// </summary>
        private object GetExtension(string typ)
        {
            object dokumenttyp = DBNull.Value;
            if (!string.IsNullOrEmpty(typ))
            {
                dokumenttyp = typ.IndexOf(".") == -1 ? "." + typ : typ;
            }
            return dokumenttyp;
        }

        private string GetName(string name)
        {
            if (name.Length > nameFieldLength)
            {
                name = name.Substring(0, nameFieldLength);
            }

            return name;
        }

        public string GetD3DocId(int docId)
        {
            var cmd = $@"
SELECT D3_doc_id
FROM GBDokument
WHERE ID={docId};
";
            return connector.ExecuteScalar<string>(cmd);
        }

        public void SetD3DocId(int docId, string d3DocId)
        {
            var cmd = @"
UPDATE GBDokument
SET D3_doc_id=?
WHERE ID=?;
";
            // Null is stored as an empty string. GetVorgangDokumentIds tests for NULL, so such a
            // document then counts as having a D3 id.
            connector.ExecuteNonQuery(cmd, d3DocId ?? string.Empty, docId);
        }

        /// <summary>
        /// Only the first linked Vorgang row is used, and inner joins require Vorgangsart, Auftrag
        /// and Auftragsart to exist. A missing editor reads as an empty string. With no matching
        /// row the result is null.
        /// </summary>
        public AuftragInfo GetAuftragInfoFrom(int docId)
        {
            var cmd = $@"
SELECT
	GBAuftrag.Nummer,
	GBAuftragsart.Name As Auftragsart,
	GBAuftrag.Lage,
	GBAuftrag.Betreff,
	GBAuftrag.Objekt,
	GBBenutzer.Name Benutzer,
	GBVorgangsart.Name as Vorgangsart,
	GBAuftrag.ID 
FROM GBVorgang
join GBVorgangsart ON GBVorgangsart.ID=GBVorgang.#Vorgangsart
join GBAuftrag ON GBAuftrag.ID=GBVorgang.#Auftrag
join GBAuftragsart ON GBAuftrag.#Auftragsart=GBAuftragsart.ID
left join GBBenutzer ON GBBenutzer.ID=#Benutzer#Bearbeiter
WHERE GBVorgang.#Dokument={docId};
";
            using (var command = connector.CreateCommand(cmd))
            using (var reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    var result = new AuftragInfo
                    {
                        Nummer = reader["Nummer"].ToString(),
                        Auftragsart = reader["Auftragsart"].ToString(),
                        Lage = reader["Lage"].ToString(),
                        Betreff = reader["Betreff"].ToString(),
                        Objekt = reader["Objekt"].ToString(),
                        Benutzer = reader["Benutzer"].ToString(),
                        Vorgangsart = reader["Vorgangsart"].ToString(),
                        ID = (int)reader["ID"]
                    };
                    return result;
                }
            }

            return null;
        }

        public AdressInfo GetAdressInfoFrom(int docId)
        {
            // The configured AdressName is a format string. Its {0} receives the SQL text "',' +",
            // and the result is used directly as the Name column expression.
            var adresseName = string.Format(adressDataManager.AdressName, "',' +");
            var cmd = $@"
SELECT {adresseName} Name,GBBenutzer.Name Benutzer, GBVorgangsart.Name as Vorgangsart 
FROM GBVorgang
join GBVorgangsart ON GBVorgangsart.ID=GBVorgang.#Vorgangsart
join GBAdresse ON GBAdresse.ID=GBVorgang.#Adresse
left join GBBenutzer ON GBBenutzer.ID=#Benutzer#Bearbeiter
WHERE GBVorgang.#Dokument={docId};
";
            using (var command = connector.CreateCommand(cmd))
            using (var reader = command.ExecuteReader())
            {
                if (reader.Read())
                {
                    return new AdressInfo
                    {
                        Name = reader["Name"].ToString(),
                        Vorgangsart = reader["Vorgangsart"].ToString(),
                        Benutzer = reader["Benutzer"].ToString()
                    };
                }
            }

            return null;
        }

        /// <summary>
        /// This is an iterator, so the query runs only when the sequence is enumerated. The command
        /// and reader stay open until enumeration finishes or the enumerator is disposed.
        /// </summary>
        public IEnumerable<int> GetDruckDokumentIds()
        {
            var cmd = $@"
SELECT Distinct #Dokument
FROM GBDruckliste;
";
            using (var command = connector.CreateCommand(cmd))
            {
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        yield return (int)reader[0];
                    }
                }
            }
        }

        public bool ExistDruckeintragFor(int docId)
        {
            var cmd = $@"
SELECT Count(ID)
FROM GBDruckliste
WHERE #Dokument={docId};
";

            return connector.ExecuteScalar<int>(cmd) > 0;
        }

        public void DeleteDruckeintragFor(int docId)
        {
            var cmd = $@"
DELETE FROM GBDruckliste 
WHERE #Dokument={docId};
";
            connector.ExecuteNonQuery(cmd);
        }

        public void SetDruckartFor(int docID, int druckartId)
        {
            string cmd = $@"
DECLARE @id int;

SELECT @id = ID 
from gbdruckart
WHERE ID={druckartId};

if (@id IS NULL)
BEGIN
	SELECT @id=ID
	from gbdruckart
	WHERE Name='Standard';
END

UPDATE GBDokument
SET #Druckart=@id
WHERE ID={docID};
";

            connector.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Wenn die DokumentInfo existiert nachsehen, ob es dort einen Monitoring-Eintrag gibt.
        /// </summary>
        public void AddToMonitor(int docId, string filePath)
        {
            // The check only refuses when the same user on the same machine already monitors the
            // document, so another user or machine can add a second entry. The new entry points to
            // the newest revision (MAX ID); with no revision, that link is NULL.
            var cmd = $@"
SELECT COUNT(GBDokumentMonitor.ID)
FROM [GBDokumentMonitor]
JOIN GBDokumentInfo on GBDokumentInfo.ID=[GBDokumentMonitor].#DokumentInfo
WHERE GBDokumentInfo.#Dokument = {docId}
	AND [GBDokumentMonitor].[#Benutzer#Bearbeiter] = {DokumentenManagementInfo.UserId}
	AND [GBDokumentMonitor].Computer='{System.Environment.MachineName}'
";

            if (connector.ExecuteScalar<int>(cmd) > 0)
            {
                throw new Exception("Das Dokument befindet sich bereits in Bearbeitung.");
            }

            cmd = @"
INSERT INTO [dbo].[GBDokumentMonitor]
           ([#DokumentInfo]
           ,[#Benutzer#Bearbeiter]
           ,[Computer]
           ,[Datum]
           ,[Dateipfad])
VALUES (
(
	SELECT Max(ID)
	FROM GBDokumentInfo
	WHERE GBDokumentInfo.#Dokument=?
)
,?,?,?,?)
";
            connector.ExecuteNonQuery(cmd, docId, DokumentenManagementInfo.UserId, System.Environment.MachineName, DateTime.Now, filePath);
        }

        /// <summary>
        /// Entries are found by file path only. A null path is matched as an empty string.
        /// </summary>
        public void RemoveFromMonitor(string filePath)
        {
            var cmd = @"
DELETE FROM [GBDokumentMonitor]
WHERE [Dateipfad] = ?;
";
            connector.ExecuteNonQuery(cmd, filePath ?? string.Empty);
        }

        /// <summary>
        /// Counts entries from any user and machine. UpdateDokument uses it to block Geschrieben,
        /// Eingelagert and Gelöscht.
        /// </summary>
        public bool IsMonitored(int docId)
        {
            var cmd = $@"
SELECT Count(GBDokumentMonitor.ID) Anzahl
FROM GBDokumentMonitor
join GBDokumentInfo on GBDokumentMonitor.#DokumentInfo=GBDokumentInfo.ID
WHERE GBDokumentInfo.#Dokument = {docId}
";
            return connector.ExecuteScalar<int>(cmd) > 0;
        }

        /// <summary>
        /// Copies each Vorgang of the document that owns the given revision onto newDokumentId,
        /// with fresh dates, the current user, and the source Vorgang as parent. When several rows
        /// are inserted, the id of the last one is returned.
        /// </summary>
        public int CopyVorgangFrom(int dokumentInfoId, int newDokumentId, Vorgangsart? vorgangsart)
        {
            var newVorgangsart = GetVorgangsartSpaltenWert(vorgangsart);

            var cmd = $@"
INSERT INTO [dbo].[GBVorgang]
           ([#Auftrag]
           ,[#Vorgangsart]
           ,[Datum]
					 ,[Korrespondenznr]
           ,[#Adresse]
           ,[#Dokument]
           ,[_erzeugt]
           ,[#Benutzer#Bearbeiter]
					,[#Vorgang#übergeordnet])
SELECT #Auftrag,
			{newVorgangsart} #Vorgangsart,
			CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')" + $@" Datum,
			Korrespondenznr,
			#Adresse,
			{newDokumentId} #Dokument,
			" + "CONVERT(datetime2(0), SYSDATETIMEOFFSET() AT TIME ZONE 'Central European Standard Time')" + $@" _erzeugt,
      {DokumentenManagementInfo.UserId} #Benutzer#Bearbeiter,
			GBVorgang.ID [#Vorgang#übergeordnet]
FROM GBVorgang
join gbdokumentInfo on gbdokumentInfo.#Dokument = GBVorgang.#Dokument
WHERE gbdokumentInfo.id = {dokumentInfoId};
select coalesce(Scope_Identity(),@@IDENTITY);
";
            return connector.ExecuteScalar<int>(cmd);
        }

        /// <summary>
        /// With no value the text is empty. The SELECT above then reads "#Vorgangsart
        /// #Vorgangsart", which copies the source column. With a value such as 7, it reads "7
        /// #Vorgangsart".
        /// </summary>
        private string GetVorgangsartSpaltenWert(Vorgangsart? vorgangsart)
        {
            string newVorgangsart = string.Empty;
            if (vorgangsart.HasValue)
            {
                newVorgangsart = ((int)vorgangsart).ToString();
            }

            return newVorgangsart;
        }

        /// <summary>
        /// Links a copied document to the revision it came from. GetLinkedDokumentFrom follows
        /// these links back.
        /// </summary>
        public void AddOriginalLink(int dokumentId, int linkToDokumentInfoId)
        {
            var cmd = $@"
UPDATE GBDokument
SET #DokumentInfo#Original={linkToDokumentInfoId}
WHERE ID={dokumentId};
";
            connector.ExecuteNonQuery(cmd);
        }

        public void CopyFileName(int fromDokumentInfoId, int toDokumentId)
        {
            var cmd = $@"
UPDATE GBDokument
SET Name=(
	SELECT a.Name
	FROM GBDokument a
	JOIN GBDokumentInfo b ON a.ID=b.#Dokument
	WHERE b.ID={fromDokumentInfoId}
)
WHERE ID={toDokumentId};
";
            connector.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Returns the documents whose original link points at any revision of docId, which are the
        /// copies made from it.
        /// </summary>
        int[] IDokumentRepository.GetLinkedDokumentFrom(int docId)
        {
            var cmd = $@"
SELECT ID
FROM GBDokument
WHERE #DokumentInfo#Original IN
(
	SELECT GBDokumentInfo.ID
	FROM GBDokumentInfo
	where #dokument={docId}
);
";
            var ids = new List<int>();
            using (var command = connector.CreateCommand(cmd))
            {
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        ids.Add((int)reader[0]);
                    }
                }
            }

            return ids.ToArray();
        }

        public int GetDokumentIdFrom(int dokumentInfoId)
        {
            var cmd = $@"
SELECT #Dokument
FROM GBDokumentInfo
WHERE ID ={dokumentInfoId}";

            return connector.ExecuteScalar<int>(cmd);
        }

        public void SetDruckDokumentAktiv(int dokumentId, bool aktiv)
        {
            var cmd = $@"
UPDATE GBDruckliste
SET Aktiv={(aktiv ? 1 : 0)}
WHERE #Dokument ={dokumentId}";

            connector.ExecuteNonQuery(cmd);
        }

        /// <summary>
        /// Looks for a child Vorgang, whose parent Vorgang belongs to this document, with the
        /// ZugferdRechnung art, and returns its document id. Returns null if there is none.
        /// </summary>
        public int? GetZugferdRechnungDokumentIdFrom(int dokumentId)
        {
            var cmd = $@"
SELECT TOP 1 Xr.#Dokument
FROM GBVorgang
JOIN GBVorgang Xr ON Xr.#Vorgang#übergeordnet=GBVorgang.ID
WHERE GBVorgang.#Dokument={dokumentId} AND Xr.#Vorgangsart={(int)Vorgangsart.ZugferdRechnung}";

            return connector.ExecuteScalar<int?>(cmd);
        }

        /// <summary>
        /// Returns an empty string when the type is NULL. The leading dot is kept as stored by
        /// GetExtension(string).
        /// </summary>
        public string GetExtension(int docId)
        {
            var cmd = $@"
SELECT ISNULL([Dokumenttyp],'')
  FROM [GBDokument]
where ID={docId}";

            return connector.ExecuteScalar<string>(cmd);
        }

        public string GetProgrammpfadFor(int vorgangsartId)
        {
            var cmd = $@"
SELECT GBVorgangsart.Programmpfad
FROM GBVorgangsart
WHERE ID={(int)vorgangsartId}";

            return connector.ExecuteScalar<string>(cmd);
        }
    }
}
