// Stands in for the s2industries ZUGFeRD library: its list of line status codes.
namespace s2industries.ZUGFeRD
{
    /// <summary>Status of an invoice line (UNTDID 1229); the value is the code written.</summary>
    public enum LineStatusCodes
    {
        LineDeleted = 2,
        Changed = 3
    }
}
