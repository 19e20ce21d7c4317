// Stands in for the s2industries ZUGFeRD library: its country code list.
namespace s2industries.ZUGFeRD
{
    /// <summary>
    /// Country of an address (ISO 3166-1); the member name is the alpha-2 code written to the
    /// invoice, the value the numeric code.
    /// </summary>
    public enum CountryCodes
    {
        DE = 276
    }
}
