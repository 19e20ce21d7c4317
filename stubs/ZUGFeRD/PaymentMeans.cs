// Stands in for the s2industries ZUGFeRD library: the payment means of an invoice.
namespace s2industries.ZUGFeRD
{
    public class PaymentMeans
    {
        public PaymentMeansTypeCodes? TypeCode { get; set; }
        public string Information { get; set; }
    }
}
