// Stands in for the s2industries ZUGFeRD library: its list of referenced document types.
namespace s2industries.ZUGFeRD
{
    /// <summary>Type of an additional document (UNTDID 1001); the value is the code written.</summary>
    public enum AdditionalReferencedDocumentTypeCode
    {
        ValidatedPricedTender = 50,
        /// <summary>The name UNTDID 1001 gives code 50; the tender or lot reference (BT-17) carries it.</summary>
        PriceSalesCatalogueResponse = 50,
        InvoiceDataSheet = 130,
        ReferenceDocument = 916
    }
}
