// Stands in for the s2industries ZUGFeRD library: its currency code list.
namespace s2industries.ZUGFeRD
{
    /// <summary>ISO 4217 currency; the member name is the code written.</summary>
    public enum CurrencyCodes
    {
        EUR
    }
}
