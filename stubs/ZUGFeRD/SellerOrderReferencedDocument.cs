// Stands in for the s2industries ZUGFeRD library: the seller's order an invoice refers to.
namespace s2industries.ZUGFeRD
{
    public class SellerOrderReferencedDocument
    {
        public string ID { get; set; }
    }
}
