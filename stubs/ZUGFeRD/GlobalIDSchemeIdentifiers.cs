// Stands in for the s2industries ZUGFeRD library: its list of identifier schemes.
namespace s2industries.ZUGFeRD
{
    /// <summary>
    /// Scheme of a global identifier (a party's or a location's id); the member name is the scheme
    /// code written to the invoice.
    /// </summary>
    public enum GlobalIDSchemeIdentifiers
    {
        /// <summary>Electronic mail address.</summary>
        EM,
        /// <summary>Commercial register number.</summary>
        HR
    }
}
