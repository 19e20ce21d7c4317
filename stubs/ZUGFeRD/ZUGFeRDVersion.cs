// Stands in for the s2industries ZUGFeRD library: the version of the ZUGFeRD/Factur-X standard an invoice follows.
namespace s2industries.ZUGFeRD
{
    public enum ZUGFeRDVersion
    {
        Version1,
        Version20,
        Version23
    }
}
