// Stands in for the s2industries ZUGFeRD library: its list of tax registration schemes.
namespace s2industries.ZUGFeRD
{
    /// <summary>VA: VAT identification number, FC: tax number; the name is the scheme written.</summary>
    public enum TaxRegistrationSchemeID
    {
        VA,
        FC
    }
}
