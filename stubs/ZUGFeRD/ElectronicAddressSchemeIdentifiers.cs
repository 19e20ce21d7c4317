// Stands in for the s2industries ZUGFeRD library: its list of electronic address schemes.
namespace s2industries.ZUGFeRD
{
    /// <summary>Scheme of an electronic address (BT-34, BT-49); EM is electronic mail.</summary>
    public enum ElectronicAddressSchemeIdentifiers
    {
        EM
    }
}
