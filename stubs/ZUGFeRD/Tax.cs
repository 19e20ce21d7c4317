// Stands in for the s2industries ZUGFeRD library: one VAT breakdown line of an invoice.
namespace s2industries.ZUGFeRD
{
    public class Tax
    {
        public decimal BasisAmount { get; set; }
        public decimal Percent { get; set; }
        public decimal TaxAmount { get; set; }
        public TaxTypes TypeCode { get; set; }
        public TaxCategoryCodes CategoryCode { get; set; }
    }
}
