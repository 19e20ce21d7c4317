/*
 * Embeds an e-invoice XML file into an existing PDF and overwrites that PDF in place. The XML's
 * version and profile, read through ERechnungFileDefinitionReader, are translated into the
 * DevExpress ZUGFeRD enums, and the raw XML bytes are attached with them. The PDF is saved only as
 * the last step, so an exception before that leaves it unchanged on disk.
 */
using System;
using System.IO;
using DevExpress.Pdf;
using s2industries.ZUGFeRD;
using Profile = s2industries.ZUGFeRD.Profile;

namespace VELVORA.GEObüro.IO.ERechnungen
{
    public class ERechnungPdfFile
    {
        private readonly string filePath;
        private readonly ERechnungFileDefinitionReader fileDefinitionReader;

        public ERechnungPdfFile(string filePath)
        {
            this.filePath = filePath;
            fileDefinitionReader = new ERechnungFileDefinitionReader();
        }

        /// <summary>
        /// The PDF is loaded before the XML is read, so a missing or unreadable PDF fails before
        /// the XML is examined.
        /// </summary>
        public void EmbedERechnungXmlFile(string eRechnungFilePath)
        {
            using (var pdfDoc = new PdfDocumentProcessor())
            {
                pdfDoc.LoadDocument(filePath);
                var fileDefinition = fileDefinitionReader.Read(eRechnungFilePath);
                var zugferdVersion = GetPdfZugferdVersion(fileDefinition.Version);
                var zugferdConformanceLevel = GetPdfZugferdConformanceLevel(fileDefinition.Profile);
                var eRechnungXmlFileAsByteArray = File.ReadAllBytes(eRechnungFilePath);
                pdfDoc.Document.AttachZugferdInvoice(eRechnungXmlFileAsByteArray, zugferdVersion, zugferdConformanceLevel);
                pdfDoc.SaveDocument(filePath);
            }
        }

        /// <summary>
        /// Only versions 1, 2.0 and 2.3 are mapped; any other version throws NotSupportedException,
        /// which aborts the embedding before the PDF is saved.
        /// </summary>
        private PdfZugferdVersion GetPdfZugferdVersion(ZUGFeRDVersion zUGFeRDVersion)
        {
            switch (zUGFeRDVersion)
            {
                case ZUGFeRDVersion.Version1:
                    return PdfZugferdVersion.Version1;
                case ZUGFeRDVersion.Version20:
                    return PdfZugferdVersion.Version2;
                case ZUGFeRDVersion.Version23:
                    return PdfZugferdVersion.Version23;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Unlike the version mapping, this never throws: a profile without its own case falls back
        /// to Unknown.
        /// </summary>
        private PdfZugferdConformanceLevel GetPdfZugferdConformanceLevel(Profile profile)
        {
            switch (profile)
            {
                case Profile.EN16931:
                    return PdfZugferdConformanceLevel.EN16931;
                case Profile.Basic:
                    return PdfZugferdConformanceLevel.Basic;
                case Profile.Extended:
                    return PdfZugferdConformanceLevel.Extended;
                case Profile.BasicWL:
                    return PdfZugferdConformanceLevel.BasicWL;
                case Profile.Comfort:
                    return PdfZugferdConformanceLevel.Comfort;
                case Profile.Minimum:
                    return PdfZugferdConformanceLevel.Minimum;
                case Profile.Unknown:
                    return PdfZugferdConformanceLevel.Unknown;
                default:
                    return PdfZugferdConformanceLevel.Unknown;
            }
        }
    }
}
