/*
 * Runs a mail merge once per address against a stored source document. Every address except the
 * last gets its own copy of that document, with a copied print record. The last address reuses the
 * source itself. Each pass links the print record to the address, merges the CSV data file into
 * the document's file path and saves the result back as an open document.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.Contracts.IO;
using VELVORA.GEObüro.Dokumente;
using VELVORA.GEObüro.IO;
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.Serienbriefe
{
    public class SerienbriefProcessor : ISerienbriefProcessor
    {
        #region Fields

        private IDruckManager druckManager;
        private IDokumentRepository dokumentRepository;
        private Func<ISerienbriefCreator> serienbriefCreator;

        private string csvDatei;

        #endregion Fields

        #region Methods

        public SerienbriefProcessor(IDokumentRepository dokumentRepository, IDruckManager druckManager, Func<ISerienbriefCreator> serienbriefCreator, string csvDatei)
        {
            this.csvDatei = csvDatei;
            this.serienbriefCreator = serienbriefCreator;
            this.dokumentRepository = dokumentRepository;
            this.druckManager = druckManager;
        }

        /// <summary>
        /// anzahlAdressen sets how many times the loop runs and how far the enumerator advances.
        /// vorgangSetzen is optional. It is only called when a real document id and an address id
        /// are both present.
        /// </summary>
        public void Process(IEnumerator<int?> adressIds, int anzahlAdressen, int srcDocId, string outRtfFile, Action<int, int> vorgangSetzen)
        {
            // One creator serves the whole loop and is disposed once all merges have run.
            using(ISerienbriefCreator creator = serienbriefCreator())
            {
                // This is the index of the last pass. For example, with 3 addresses, passes 0 and
                // 1 work on copies and pass 2 works on srcDocId.
                int countAdressen = anzahlAdressen - 1;
                for(int i = 0; i < anzahlAdressen; i++)
                {
                    adressIds.MoveNext();
                    int? adressId = adressIds.Current;
                    int druckId = -1;
                    // A copy is made before the last pass reuses the source, so each copy starts
                    // from the unmerged original content.
                    int docId =
                        (i == countAdressen) ?
                        srcDocId :
                        CopyToNewFile(srcDocId, out druckId);

                    if(adressId != null)
                    {
                        // The source keeps its existing print record, so its id is looked up.
                        // Copies already got a new print id from CopyToNewFile.
                        if(i == countAdressen)
                        {
                            druckId = druckManager.GetDruckId(docId);
                        }
                        druckManager.SetAdressId(druckId, adressId.Value);
                    }

                    // If docId is not positive, the outRtfFile passed in stays the merge target,
                    // and nothing is saved back or reported.
                    bool wurdeDocumentVerwendet = (docId > 0);

                    if(docId > 0)
                        outRtfFile = DokumentenManagement.Instance.GetDokumentFilePath(docId, true, false, "Serienbrief: Word-Seriendruckfunktion vorbereiten");

                    creator.Merge(csvDatei, outRtfFile);

                    if(wurdeDocumentVerwendet)
                    {
                        DokumentenManagement.Instance.Update(docId, outRtfFile, "Serienbrief: Word-Seriendruckfunktion druchgeführt", DokumentStatus.Offen);
                    }
                    if(wurdeDocumentVerwendet && vorgangSetzen != null && adressId != null)
                    {
                        vorgangSetzen(docId, adressId.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the document row and its print record. newDruckId returns the new print record's
        /// id.
        /// </summary>
        private int CopyToNewFile(int docId, out int newDruckId)
        {
            int newDocId = dokumentRepository.CopyDokument(docId);
            newDruckId = druckManager.CopyDruckDokument(docId, newDocId);

            // With direct file storage, the copied row may have no file data. In that case the
            // source file is fetched to a local path and saved as the new document's content.
            if(DokumentenManagement.Instance.DokumentAblage is DateiDirektAblage )
            {
                if(dokumentRepository.ExistFileData(newDocId).Equals(false) )
                {
                    var filePath = DokumentenManagement.Instance.GetDokumentFilePath(docId, true, false, $"Serienbrief: Dokument nach GBDokument.Id {newDocId} kopieren");
                    DokumentenManagement.Instance.DokumentAblage.InsertDokumentContent(newDocId, filePath, $"Serienbrief: Dokument von GBDokument.Id {docId} kopiert", DokumentStatus.Offen);
                }
            }

            return newDocId;
        }
        #endregion Methods
    }
}
