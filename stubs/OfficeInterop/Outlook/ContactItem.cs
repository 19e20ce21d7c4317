// Stands in for Microsoft.Office.Interop.Outlook: plain, no Outlook behind it; a contact.
namespace Microsoft.Office.Interop.Outlook
{
    /// <summary>
    /// Only these members of Outlook's ContactItem are declared here. The interop interface has
    /// many more, such as Birthday and the second and third e-mail addresses.
    /// </summary>
    public interface ContactItem
    {
        string Title { get; set; }

        string FirstName { get; set; }

        string LastName { get; set; }

        string JobTitle { get; set; }

        string CompanyName { get; set; }

        string CustomerID { get; set; }

        string Email1Address { get; set; }

        string WebPage { get; set; }

        string User1 { get; set; }

        string BusinessTelephoneNumber { get; set; }

        string BusinessFaxNumber { get; set; }

        string HomeTelephoneNumber { get; set; }

        string HomeFaxNumber { get; set; }

        string MobileTelephoneNumber { get; set; }

        string BusinessAddressStreet { get; set; }

        string BusinessAddressPostalCode { get; set; }

        string BusinessAddressCity { get; set; }

        string BusinessAddressState { get; set; }

        string BusinessAddressCountry { get; set; }

        string HomeAddressStreet { get; set; }

        string HomeAddressPostalCode { get; set; }

        string HomeAddressCity { get; set; }

        string HomeAddressState { get; set; }

        string HomeAddressCountry { get; set; }

        System.DateTime CreationTime { get; }

        System.DateTime LastModificationTime { get; }

        void Save();
    }
}
