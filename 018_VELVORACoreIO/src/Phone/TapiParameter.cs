/*
 * Reads the country and area code of the current TAPI dialing location once, through
 * tapiGetLocationInfo in tapi32.dll, and exposes both as fixed strings.
 */
using System.Runtime.InteropServices;
using System.Text;
using VELVORA.Core.Contracts.Phone;

namespace VELVORA.Core.IO.Phone
{
    public class TapiParameter : ITapiParameter
    {
        public string CountryCode { get; }
        public string AreaCode { get; }

        public TapiParameter()
        {
            // Both buffers start with a capacity of 8 characters; a later change of location is
            // not seen by this instance.
            var countryCode = new StringBuilder(8);
            var areaCode = new StringBuilder(8);
            tapiGetLocationInfo(countryCode, areaCode);

            CountryCode = countryCode.ToString();
            AreaCode = areaCode.ToString();
        }

        [DllImport("tapi32.dll", EntryPoint = "tapiGetLocationInfo")]
        private static extern int tapiGetLocationInfo(StringBuilder countryCode, StringBuilder areaCode);
    }
}
