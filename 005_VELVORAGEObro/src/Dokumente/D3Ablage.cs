/*
 * Archives documents in a D3 document management system through D3DmsRepository, while
 * DatenbankAblage keeps the document record and builds the local file paths. Inserting first
 * creates the record to get a document id. It then uploads the file together with a dictionary of
 * D3 field values, and writes the returned D3 id back onto the record. The field values come from
 * the document's order (Auftrag) data if there is any, otherwise from its address data, otherwise
 * from a TEMP placeholder set. The mapping classes supply the D3 field name used as each
 * dictionary key. The DMS connection is created lazily from D3ConnectionInfo, and the store counts
 * as active only while a URL is configured.
 */
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.ML;
using System;
using System.Collections.Generic;
using System.IO;

namespace VELVORA.GEObüro.Dokumente
{
    internal class D3Ablage : IDokumentAblage
    {
        private readonly D3AdressMapping d3AdressMapping;
        private readonly D3ConnectionInfo d3ConnectionInfo;
        private readonly D3AuftragsMapping d3AuftragMapping;
        private readonly DatenbankAblage datenbankAblage;
        /// <summary>
        /// Stays null until Dms is first read. After that the same repository is reused, so later
        /// changes to d3ConnectionInfo do not reach it.
        /// </summary>
        private D3DmsRepository dms;
        private readonly IDokumentenManagementInfo dokumentenManagementInfo;
        private readonly IDokumentRepository dokumentRepository;

        /// <summary>
        /// True only when a D3 URL is set. With an empty or null Url, TryToWriteToFile returns null
        /// instead of contacting the DMS.
        /// </summary>
        public bool Active
        {
            get
            {
                return !string.IsNullOrEmpty(d3ConnectionInfo.Url);
            }
        }

        public D3DmsRepository Dms
        {
            get
            {
                if (dms == null)
                {
                    dms = new D3DmsRepository(d3ConnectionInfo.Url, d3ConnectionInfo.Username, d3ConnectionInfo.Password);
                }
                return dms;
            }
        }

        public D3Ablage(D3ConnectionInfo d3ConnectionInfo, D3AuftragsMapping d3AuftragMapping, D3AdressMapping d3AdressMapping, DatenbankAblage datenbankAblage, IDokumentRepository dokumentRepository, IDokumentenManagementInfo dokumentenManagementInfo)
        {
            this.d3AdressMapping = d3AdressMapping;
            this.dokumentenManagementInfo = dokumentenManagementInfo;
            this.d3ConnectionInfo = d3ConnectionInfo;
            this.dokumentRepository = dokumentRepository;
            this.d3AuftragMapping = d3AuftragMapping;
            this.datenbankAblage = datenbankAblage;
            // This changes the shared DatenbankAblage instance. Every later call made through
            // datenbankAblage runs with DatenSpeicherung set to false.
            this.datenbankAblage.DatenSpeicherung = false;
        }

        /// <summary>
        /// Fetches the stored file from D3 to the local path that DatenbankAblage assigns to the
        /// document. It returns that path, or null when D3 is inactive or the document has no D3
        /// id.
        /// </summary>
        public string TryToWriteToFile(Dokument dokument)
        {
            if (Active && dokument.D3DocId != null)
            {
                string filePath = datenbankAblage.GetFilePathFor(dokument);
                Dms.WriteFileFromDms(dokument.D3DocId.ToString(), filePath);
                return filePath;
            }
            return null;
        }

        public string CreateFilePathFor(int docId, string endung)
        {
            return datenbankAblage.CreateFilePathFor(docId, endung);
        }

        /// <summary>
        /// Uses the current time as the creation time and otherwise delegates to the full overload.
        /// </summary>
        public int? Insert(string filePath, string name, string typ, bool deleteAfterArchive, string bemerkung, Action<int?> onAfterDokumentIdCreated)
        {
            return Insert(filePath, name, typ, deleteAfterArchive, DateTime.Now, bemerkung, onAfterDokumentIdCreated);
        }

        /// <summary>
        /// The collection initializer calls Dictionary.Add, so a null mapping entry or two entries
        /// with the same field name throw. This overload passes fileName unchanged, extension
        /// included.
        /// </summary>
        private Dictionary<string, string> CreateD3Parameter(int docId, Contracts.Dokumente.AdressInfo adressse, string fileName)
        {
            var fileNameDict = new Dictionary<string, string>{
                {d3AdressMapping.DokumentId, docId.ToString()},
                {d3AdressMapping.Adresse, adressse.Name},
                {d3AdressMapping.Typ, adressse.Vorgangsart},
                {d3AdressMapping.Benutzer, adressse.Benutzer}
            };
            if (fileName != null)
            {
                fileNameDict.Add(d3AdressMapping.Dateiname, fileName);
            }
            return fileNameDict;
        }

        private Dictionary<string, string> CreateD3Parameter(int docId, AuftragInfo auftrag, string fileName)
        {
            // Falls back to the logged-in user of the document management info when the order has
            // no user.
            string benutzer = string.IsNullOrEmpty(auftrag.Benutzer) ? dokumentenManagementInfo.UserName : auftrag.Benutzer;
            var fileNameDict = new Dictionary<string, string>{
                {d3AuftragMapping.DokumentId, docId.ToString()},
                {d3AuftragMapping.Auftragsnummer, auftrag.Nummer},
                {d3AuftragMapping.Auftragsart, auftrag.Auftragsart},
                {d3AuftragMapping.Betreff, auftrag.Betreff},
                {d3AuftragMapping.Lage, auftrag.Lage},
                {d3AuftragMapping.Objekt, auftrag.Objekt},
                {d3AuftragMapping.Typ, auftrag.Vorgangsart},
                {d3AuftragMapping.Benutzer, benutzer},
                {d3AuftragMapping.Archivierungsdatum, auftrag.Archivierungsdatum.ToShortDateString()},
            };
            AddFileNameToDictByAuftragsMapping(fileName, fileNameDict);
            return fileNameDict;
        }

        /// <summary>
        /// Only the order-based field sets go through here. They receive the file name without its
        /// extension, so "plan.pdf" is sent as "plan".
        /// </summary>
        private void AddFileNameToDictByAuftragsMapping(string fileName, Dictionary<string, string> dict)
        {
            if (fileName != null)
            {
                dict.Add(d3AuftragMapping.Dateiname, Path.GetFileNameWithoutExtension(fileName));
            }
        }

        /// <summary>
        /// Used when the document has neither order nor address data. Order number and order type
        /// are filled with the literal "TEMP", the archive date with today, and the user with the
        /// current user name.
        /// </summary>
        private Dictionary<string, string> CreateD3ParameterTemp(int docId, string fileName)
        {
            var fileNameDict = new Dictionary<string, string>{
                {d3AuftragMapping.DokumentId, docId.ToString()},
                {d3AuftragMapping.Auftragsnummer, "TEMP"},
                {d3AuftragMapping.Auftragsart, "TEMP"},
                {d3AuftragMapping.Archivierungsdatum, DateTime.Today.ToShortDateString()},
                {d3AuftragMapping.Benutzer, dokumentenManagementInfo.UserName},
            };
            AddFileNameToDictByAuftragsMapping(fileName, fileNameDict);
            return fileNameDict;
        }

        /// <summary>
        /// Order data takes precedence over address data. The document type stays the order
        /// mapping's Ddc in both the order case and the TEMP case, and becomes the address Ddc only
        /// when address data is found. The type is added under the key "doc_type_short", so it also
        /// travels inside the field dictionary handed to the DMS.
        /// </summary>
        private Dictionary<string, string> GetParameterInfo(int docId, string fileName = null)
        {
            Dictionary<string, string> fileNameDict = null;
            var auftrag = dokumentRepository.GetAuftragInfoFrom(docId);
            string DocType = d3AuftragMapping.Ddc;
            if (auftrag != null)
            {
                fileNameDict = CreateD3Parameter(docId, auftrag, fileName);
            }
            else
            {
                var adress = dokumentRepository.GetAdressInfoFrom(docId);
                if (adress != null)
                {
                    fileNameDict = CreateD3Parameter(docId, adress, fileName);
                    DocType = d3AdressMapping.Ddc;
                }
                else
                {
                    fileNameDict = CreateD3ParameterTemp(docId, fileName);
                }
            }
            fileNameDict.Add("doc_type_short", DocType);
            return fileNameDict;
        }

        private string AblageInDms(string filePath, int docId)
        {
            // A positive id takes the file name stored for the document. Otherwise the name is
            // taken from the path, e.g. "C:\in\plan.pdf" gives "plan.pdf".
            string fileName = docId > 0 ? dokumentRepository.GetFileNameFor(docId) : new FileInfo(filePath).Name;
            var parameter = GetParameterInfo(docId, fileName);
            return Dms.SaveToDms(parameter["doc_type_short"], parameter, filePath, "");
        }

        /// <summary>
        /// DatenbankAblage always receives false for deleteAfterArchive, so only this method
        /// decides whether the source file is deleted. .Value assumes the database insert returned
        /// an id.
        /// </summary>
        public int? Insert(string filePath, string name, string typ, bool deleteAfterArchive, DateTime erzeugt, string bemerkung, Action<int?> onAfterDokumentIdCreated)
        {
            var docId = datenbankAblage.Insert(filePath, name, typ, false, erzeugt, bemerkung, onAfterDokumentIdCreated).Value;
            var d3DocID = AblageInDms(filePath, docId);
            // Stores the D3 id even when it is null or empty; the file is deleted only in the
            // check that follows.
            dokumentRepository.SetD3DocId(docId, d3DocID);

            // Deletes the local copy only when D3 returned an id and the caller asked for deletion
            // after archiving.
            if (!string.IsNullOrEmpty(d3DocID) & deleteAfterArchive == true)
            {
                //Kopie löschen
                File.Delete(filePath);
            }
            return docId;
        }

        public void InsertDokumentContent(int docId, string filePath, string bemerkung = null, DokumentStatus dokumentStatus = DokumentStatus.Gesperrt)
        {
            // The DMS upload happens before the database content is written, and the D3 id is
            // stored last.
            var d3DocID = AblageInDms(filePath, docId);
            datenbankAblage.InsertDokumentContent(docId, filePath, bemerkung, dokumentStatus);
            dokumentRepository.SetD3DocId(Convert.ToInt32(docId), d3DocID);
        }

        /// <summary>
        /// Rebuilds the field values without a file name, so the Dateiname field is not sent.
        /// Documents without a stored D3 id are skipped silently; a rejected update throws with a
        /// localized message.
        /// </summary>
        public void UpdateDokumentInfos(int docId)
        {
            var parameter = GetParameterInfo(docId);
            var d3Id = dokumentRepository.GetD3DocId(docId);
            if (d3Id != null)
            {
                if (!Dms.UpdateFields(d3Id, parameter))
                {
                    throw new Exception(ml.ml_string(4566, "Das Ändern der D3 Felder war nicht möglich."));
                }
            }
        }

        /// <summary>
        /// Neither removing nor deleting is supported by this store; both calls always throw
        /// NotSupportedException.
        /// </summary>
        public void Remove(Dokument dokument, string filePath)
        {
            throw new NotSupportedException();
        }

        public void Delete(int docId)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Each property holds the name of a D3 field, and that name is used as a dictionary key for
    /// the matching address value. Ddc is the document type sent for address documents.
    /// </summary>
    public class D3AdressMapping
    {
        public string Ddc { get; set; }
        public string DokumentId { get; set; }
        public string Adresse { get; set; }
        public string Typ { get; set; }
        public string Benutzer { get; set; }
        public string Archivierungsdatum { get; set; }
        public string Dateiname { get; set; }
    }

    /// <summary>
    /// Each property holds the name of a D3 field for an order value. Ddc is the document type used
    /// for order documents and for TEMP documents.
    /// </summary>
    public class D3AuftragsMapping
    {
        public string Ddc { get; set; }
        public string DokumentId { get; set; }
        public string Auftragsnummer { get; set; }
        public string Auftragsart { get; set; }
        public string Typ { get; set; }
        public string Lage { get; set; }
        public string Betreff { get; set; }
        public string Objekt { get; set; }
        public string Benutzer { get; set; }
        public string Archivierungsdatum { get; set; }
        public string Dateiname { get; set; }
    }
    public class D3ConnectionInfo
    {
        /// <summary>
        /// An empty or null Url makes D3Ablage inactive.
        /// </summary>
        public string Url { get; set; }

        [ml_DisplayName(411, "Benutzername:")]
        public string Username { get; set; }

        [ml_DisplayName(412, "Passwort:")]
        public string Password { get; set; }
    }
}
