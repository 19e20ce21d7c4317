// Stands in for the s2industries ZUGFeRD library: the contact person of a party.
namespace s2industries.ZUGFeRD
{
    public class Contact
    {
        public string Name { get; set; }
        public string OrgUnit { get; set; }
        public string EmailAddress { get; set; }
        public string PhoneNo { get; set; }
        public string FaxNo { get; set; }
    }
}
