// Stands in for the s2industries ZUGFeRD library: its list of note subjects.
namespace s2industries.ZUGFeRD
{
    /// <summary>Subject of a note (UNTDID 4451); the member name is the code written.</summary>
    public enum SubjectCodes
    {
        AAI,
        AAJ,
        PMD,
        REG,
        TXD
    }
}
