// Stands in for the s2industries ZUGFeRD library: an additional document, referenced or attached.
using System;

namespace s2industries.ZUGFeRD
{
    public class AdditionalReferencedDocument
    {
        public string ID { get; set; }
        public AdditionalReferencedDocumentTypeCode? TypeCode { get; set; }
        public DateTime? IssueDateTime { get; set; }
        public string Name { get; set; }
        public string ReferenceTypeCode { get; set; }
        public byte[] AttachmentBinaryObject { get; set; }
        public string Filename { get; set; }
    }
}
