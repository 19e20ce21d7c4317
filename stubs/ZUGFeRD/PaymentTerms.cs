// Stands in for the s2industries ZUGFeRD library: the payment terms of an invoice.
using System;

namespace s2industries.ZUGFeRD
{
    public class PaymentTerms
    {
        public string Description { get; set; }
        public DateTime? DueDate { get; set; }
    }
}
