// Stands in for the s2industries ZUGFeRD library: an earlier invoice this one refers to.
using System;

namespace s2industries.ZUGFeRD
{
    public class InvoiceReferencedDocument
    {
        public string ID { get; set; }
        public DateTime? IssueDateTime { get; set; }
    }
}
