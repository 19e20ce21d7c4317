// Stands in for the s2industries ZUGFeRD library: the XML syntax of an invoice.
namespace s2industries.ZUGFeRD
{
    /// <summary>UN/CEFACT Cross Industry Invoice or OASIS UBL.</summary>
    public enum ZUGFeRDFormats
    {
        CII,
        UBL
    }
}
