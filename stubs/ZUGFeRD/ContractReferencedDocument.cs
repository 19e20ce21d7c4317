// Stands in for the s2industries ZUGFeRD library: the contract an invoice refers to.
namespace s2industries.ZUGFeRD
{
    public class ContractReferencedDocument
    {
        public string ID { get; set; }
    }
}
