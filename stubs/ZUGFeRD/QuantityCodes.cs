// Stands in for the s2industries ZUGFeRD library: its list of units of measure.
namespace s2industries.ZUGFeRD
{
    /// <summary>Unit of measure (UN/ECE Recommendation 20); the member name is the code written.</summary>
    public enum QuantityCodes
    {
        /// <summary>One (unit).</summary>
        C62
    }
}
