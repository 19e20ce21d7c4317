// Stands in for the s2industries ZUGFeRD library: the profile (conformance level) of an invoice.
namespace s2industries.ZUGFeRD
{
    /// <summary>
    /// Written to and read from the guideline id of the invoice (BT-24); Comfort and EN16931 share
    /// the EN 16931 id.
    /// </summary>
    public enum Profile
    {
        Unknown,
        Minimum,
        BasicWL,
        Basic,
        Comfort,
        EN16931,
        Extended,
        XRechnung
    }
}
