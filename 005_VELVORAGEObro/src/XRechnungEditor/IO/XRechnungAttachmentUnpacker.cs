/*
 * Turns the attachments embedded in a ZUGFeRD/XRechnung invoice descriptor into files in the
 * configured temp directory and wraps each one as an attachment-type XRechnungFile. Only
 * referenced documents that BegleitendeDokumenteController accepts as attached documents are
 * unpacked, and each one's binary content is written to disk under its own file name.
 */
using VELVORA.GEObüro.Contracts;
using s2industries.ZUGFeRD;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace VELVORA.GEObüro.XRechnungEditor.IO
{
    public class XRechnungAttachmentUnpacker
    {
        private readonly IGEObüroParameter parameter;

        public XRechnungAttachmentUnpacker(IGEObüroParameter parameter)
        {
            this.parameter = parameter;
        }

        /// <summary>
        /// The query is lazy, so nothing is written until the result is enumerated, and every
        /// enumeration writes the files again; call ToList if the files are needed once.
        /// </summary>
        public IEnumerable<XRechnungFile> GetXRechnungFiles(InvoiceDescriptor invoiceDescriptor)
        {
            return invoiceDescriptor
                .GetAdditionalReferencedDocuments()
                .Cast<AdditionalReferencedDocument>()
                .Where(document => BegleitendeDokumenteController.IsAngehangenesDokument(document))
                .Select((document) => CreateXRechnungFileFrom(document))
                ;
        }

        /// <summary>
        /// Delete, then write, then wrap: the returned XRechnungFile always points at a file
        /// holding this document's bytes.
        /// </summary>
        private XRechnungFile CreateXRechnungFileFrom(AdditionalReferencedDocument additionalReferencedDocument)
        {
            string filePath = CreateTempPath(additionalReferencedDocument);
            DeleteFile(filePath);
            WriteData(additionalReferencedDocument, filePath);
            return CreateXRechnungFile(additionalReferencedDocument, filePath);
        }

        /// <summary>
        /// Path.GetFileName strips any directory parts from the stored file name, so the file lands
        /// directly in TempVerzeichnis; two attachments with the same file name share one path, and
        /// the later one's content remains.
        /// </summary>
        private string CreateTempPath(AdditionalReferencedDocument additionalReferencedDocument)
        {
            return Path.Combine(parameter.TempVerzeichnis, Path.GetFileName(additionalReferencedDocument.Filename));
        }

        private void DeleteFile(string filePath)
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        private void WriteData(AdditionalReferencedDocument additionalReferencedDocument, string filePath)
        {
            File.WriteAllBytes(filePath, additionalReferencedDocument.AttachmentBinaryObject);
        }

        private XRechnungFile CreateXRechnungFile(AdditionalReferencedDocument additionalReferencedDocument, string filePath)
        {
            // Name comes from the document's Name while the path uses its Filename, so the
            // displayed name and the file on disk can differ.
            return new XRechnungFile()
            {
                Typ = Contracts.Data.ERechnung.XRechnungFileType.Attachment,
                Pfad = filePath,
                Name = additionalReferencedDocument.Name
            };
        }
    }
}
