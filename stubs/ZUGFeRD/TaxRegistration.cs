// Stands in for the s2industries ZUGFeRD library: a tax registration number of a party.
namespace s2industries.ZUGFeRD
{
    public class TaxRegistration
    {
        public string No { get; set; }
        public TaxRegistrationSchemeID SchemeID { get; set; }
    }
}
