// Stands in for the s2industries ZUGFeRD library: the electronic address of a party.
namespace s2industries.ZUGFeRD
{
    public class ElectronicAddress
    {
        public string Address { get; set; }
        public ElectronicAddressSchemeIdentifiers ElectronicAddressSchemeID { get; set; }
    }
}
