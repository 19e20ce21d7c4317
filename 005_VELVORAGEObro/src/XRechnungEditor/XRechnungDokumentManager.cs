/*
 * Reads and writes e-invoice documents in the document store, with the ZUGFeRD library's
 * InvoiceDescriptor holding the invoice data. Loading turns a document id into a file path,
 * refuses an empty path with OperationCanceledException, and parses both the descriptor and the
 * file definition from that path. Saving first replaces the attached documents with the current
 * list of accompanying files and fails if any attachment has no data. It then writes the
 * descriptor to a GUID-named file in the system temp folder, hands that file to the store as the
 * new content, and deletes it.
 */
using VELVORA.GEObüro.Contracts.Data.ERechnung;
using VELVORA.GEObüro.Contracts.Dokumente;
using VELVORA.GEObüro.IO.ERechnungen;
using s2industries.ZUGFeRD;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VELVORA.GEObüro.XRechnungEditor
{
    public class XRechnungDokumentManager
    {
        private readonly IDokumentenManagement dokumentenManagement;
        private readonly ERechnungFileDefinitionReader eRechnungFileDefinitionReader;

        public XRechnungDokumentManager(IDokumentenManagement dokumentenManagement, ERechnungFileDefinitionReader eRechnungFileDefinitionReader)
        {
            this.dokumentenManagement = dokumentenManagement;
            this.eRechnungFileDefinitionReader = eRechnungFileDefinitionReader;
        }

        /// <summary>
        /// Attachments are rebuilt before validation so the check sees the new list. Validation
        /// throws before anything is written, so a failed attachment leaves the stored document
        /// unchanged, though the in-memory descriptor already holds the new list. If the store
        /// update throws, the delete is skipped and the temp file stays behind.
        /// </summary>
        public void UpdateXRechnungDokument(int dokumentId, InvoiceDescriptor xRechnungData, IEnumerable<IXRechnungFile> begleitendeDokumente, ERechnungFileDefinition eRechnungFileDefinition)
        {
            RefreshBegleitendeDokumenteInXRechnung(xRechnungData, begleitendeDokumente);
            ValidateAdditionalDocuments(xRechnungData);

            var saveAsFileName = SaveXRechnungInTemp(xRechnungData, eRechnungFileDefinition);
            UpdateXRechnungDokument(dokumentId, saveAsFileName); 
            File.Delete(saveAsFileName);
        }

        private void ValidateAdditionalDocuments(InvoiceDescriptor xRechnungData)
        {
            // Every referenced document is checked, not only the ones just added, and the first
            // one that IsAngehangenesDokumentOhneDaten flags aborts the save.
            var fileLoadError = xRechnungData.GetAdditionalReferencedDocuments().FirstOrDefault(d => BegleitendeDokumenteController.IsAngehangenesDokumentOhneDaten(d));
            if (fileLoadError != null)
                throw new Exception($"Die Datei \"{fileLoadError.Name}\" konnte nicht erfolgreich an die E-Rechnung angehängt werden. Die Änderungen wurden verworfen.");
        }

        /// <summary>
        /// Only a path is returned here; the caller parses it with LoadInvoiceDescriptor and
        /// LoadFileDefinitionFrom.
        /// </summary>
        public string LoadDokumentFromAblage(int docId)
        {
            var xRechnungFilePath = GetDokumentPathFor(docId);
            CheckRechtZumBearbeitenVonXRechnungen(xRechnungFilePath);
            return xRechnungFilePath;
        }

        public InvoiceDescriptor LoadInvoiceDescriptor(string xRechnungFilePath)
        {
            return LoadInvoiceDescriptorFrom(xRechnungFilePath);
        }

        public ERechnungFileDefinition LoadFileDefinitionFrom(string xRechnungFilePath)
        {
            return eRechnungFileDefinitionReader.Read(xRechnungFilePath);
        }

        private s2industries.ZUGFeRD.InvoiceDescriptor LoadInvoiceDescriptorFrom(string xRechnungFilePath)
        {
            return InvoiceDescriptor.Load(xRechnungFilePath);
        }

        private string GetDokumentPathFor(int docId)
        {
            return dokumentenManagement.GetDokumentFilePath(docId, true, false, null);
        }

        public string GetDokumentNameFor(int docId)
        {
            return dokumentenManagement.DokumentRepository.GetDateiname(docId);
        }

        public int GetAuftragId(int docId)
        {
            var auftrag = dokumentenManagement.DokumentRepository.GetAuftragInfoFrom(docId);
            // Returns -1 when the repository gives no Auftrag info.
            return auftrag?.ID ?? -1;
        }

        private static void CheckRechtZumBearbeitenVonXRechnungen(string dokumentPath)
        {
            // Only a null or empty path is rejected, and it is raised as
            // OperationCanceledException rather than as an error.
            if (string.IsNullOrEmpty(dokumentPath))
                throw new OperationCanceledException();
        }

        private void SaveXRechnungAsFile(InvoiceDescriptor xRechnungData, string saveAsFileName, ERechnungFileDefinition eRechnungFileDefinition)
        {
            // Version, profile and format come from the definition passed in. When that is the
            // definition read at load, as the view model passes it, the file is written in the
            // variant it was read in.
            xRechnungData.Save(saveAsFileName, eRechnungFileDefinition.Version, eRechnungFileDefinition.Profile, eRechnungFileDefinition.Format);
        }

        private string SaveXRechnungInTemp(InvoiceDescriptor xRechnungData, ERechnungFileDefinition eRechnungFileDefinition)
        {
            var saveAsFileName = GetXRechnungTempSavePath();
            SaveXRechnungAsFile(xRechnungData, saveAsFileName, eRechnungFileDefinition);
            return saveAsFileName;
        }

        private void RefreshBegleitendeDokumenteInXRechnung(InvoiceDescriptor xRechnungData, IEnumerable<IXRechnungFile> begleitendeDokumente)
        {
            RemoveAllAngehangeneDokumente(xRechnungData);

            var referenceDocuments = GetAdditionReferenceDocumentsFromBegleitendeDokumente(begleitendeDokumente);
            AddAllDokumente(xRechnungData, referenceDocuments);
        }

        private void AddAllDokumente(InvoiceDescriptor xRechnungData, IEnumerable<AdditionalReferencedDocument> referenceDocuments)
        {
            xRechnungData.GetAdditionalReferencedDocuments().AddRange(referenceDocuments);
        }

        private void RemoveAllAngehangeneDokumente(InvoiceDescriptor xRechnungData)
        {
            // Only documents the controller flags as attached are removed. Any other additional
            // referenced documents stay, and the new ones are appended after them.
            xRechnungData.GetAdditionalReferencedDocuments().RemoveAll(d => BegleitendeDokumenteController.IsAngehangenesDokument(d));
        }

        private string GetXRechnungTempSavePath()
        {
            // A fresh GUID without an extension names the file in the system temp folder, so two
            // saves never write to the same file.
            return Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        }

        private void UpdateXRechnungDokument(int dokumentId, string fileName)
        {
            dokumentenManagement.Update(dokumentId, fileName, "E-Rechnung aktualisiert", DokumentStatus.Aktuell);
        }

        private IEnumerable<AdditionalReferencedDocument> GetAdditionReferenceDocumentsFromBegleitendeDokumente(IEnumerable<IXRechnungFile> begleitendeDokumente)
        {
            // The projection is lazy: each file is read only when AddRange enumerates it during
            // the refresh, and a missing file throws at that point.
            return begleitendeDokumente.Cast<IXRechnungFile>().Select(file => CreateAdditionalReferenceDocumentFor(file));
        }
        
        private static AdditionalReferencedDocument CreateAdditionalReferenceDocumentFor(IXRechnungFile file)
        {
            // Each attachment gets a new GUID as its ID on every save, and the whole file content
            // is embedded. Name and Filename both hold the file name with its extension.
            var fileInfo = new FileInfo(file.Pfad);
            return new AdditionalReferencedDocument
            {
                ID = Guid.NewGuid().ToString(),
                AttachmentBinaryObject = System.IO.File.ReadAllBytes(file.Pfad),
                Filename = fileInfo.Name,
                Name = fileInfo.Name,
                TypeCode = AdditionalReferencedDocumentTypeCode.ReferenceDocument
            };
        }
    }
}
