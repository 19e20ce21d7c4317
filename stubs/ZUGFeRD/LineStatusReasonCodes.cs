// Stands in for the s2industries ZUGFeRD library: its list of line status reasons.
namespace s2industries.ZUGFeRD
{
    /// <summary>Reason of a line status; the member name is the code written.</summary>
    public enum LineStatusReasonCodes
    {
        New,
        TechnicalModification
    }
}
