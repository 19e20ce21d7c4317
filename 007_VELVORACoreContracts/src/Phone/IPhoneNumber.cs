/*
 * Exposes a phone number split into country code, area code and call number.
 */
namespace VELVORA.Core.Contracts.Phone
{
    public interface IPhoneNumber
    {
        string AreaCode { get; }
        string CallNumber { get; }
        string CountryCode { get; }
    }

}
