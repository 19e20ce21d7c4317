/*
 * Exposes read-only area code and country code strings.
 */
namespace VELVORA.Core.Contracts.Phone
{
    public interface ITapiParameter
    {
        string AreaCode { get; }
        string CountryCode { get; }
    }

}
