// Stands in for the s2industries ZUGFeRD library: a party (seller, buyer, ship-to) with its postal address.
namespace s2industries.ZUGFeRD
{
    /// <summary>
    /// Street is the first address line, ContactName the second, AddressLine3 the third.
    /// </summary>
    public class Party
    {
        public string ID { get; set; }
        public GlobalID GlobalID { get; set; }
        public string Name { get; set; }
        public string ContactName { get; set; }
        public string Street { get; set; }
        public string AddressLine3 { get; set; }
        public string Postcode { get; set; }
        public string City { get; set; }
        public CountryCodes? Country { get; set; }
        public LegalOrganization SpecifiedLegalOrganization { get; set; }
    }
}
