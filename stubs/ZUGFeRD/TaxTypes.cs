// Stands in for the s2industries ZUGFeRD library: its list of tax types.
namespace s2industries.ZUGFeRD
{
    /// <summary>Tax type (UNTDID 5153); the member name is the code written.</summary>
    public enum TaxTypes
    {
        VAT
    }
}
