// Stands in for the s2industries ZUGFeRD library: the line document of an invoice line (its id, parent, status and notes).
using System.Collections.Generic;

namespace s2industries.ZUGFeRD
{
    public class AssociatedDocument
    {
        public string LineID { get; set; }
        public string ParentLineID { get; set; }
        public LineStatusCodes? LineStatusCode { get; set; }
        public LineStatusReasonCodes? LineStatusReasonCode { get; set; }
        public List<Note> Notes { get; } = new List<Note>();
    }
}
