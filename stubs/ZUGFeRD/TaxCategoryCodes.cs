// Stands in for the s2industries ZUGFeRD library: its list of tax categories.
namespace s2industries.ZUGFeRD
{
    /// <summary>VAT category (UNTDID 5305): S standard rate, Z zero rated.</summary>
    public enum TaxCategoryCodes
    {
        S,
        Z
    }
}
