/*
 * Turns an entered number into the TAPI dialable form "+country(area)number" and passes the result
 * to ITapiAccess.Call. It parses the input with PhoneNumber and fills null country or area codes
 * from the TAPI location in ITapiParameter, leaving empty codes out. Invalid input is passed on
 * unchanged.
 */
using System.Text.RegularExpressions;
using VELVORA.Core.Contracts.Phone;

namespace VELVORA.Core.IO.Phone
{
    public class TapiCallRequester : ITapiCallRequester
    {
        private readonly ITapiAccess tapiAccess;
        private readonly ITapiParameter tapiParameter;
        private readonly ICallerParameter callerParameter;

        public TapiCallRequester(ITapiAccess tapiAccess, ITapiParameter tapiParameter,
            ICallerParameter callerParameter)
        {
            this.callerParameter = callerParameter;
            this.tapiAccess = tapiAccess;
            this.tapiParameter = tapiParameter;
        }

        public void Call(string number)
        {
            if (PhoneNumber.IsValid(number))
            {
                number = CreateTapiNumberFrom(number);                                
                // "0301234" parses with empty codes and stays "0301234"; when a Fern- or
                // OrtsAmtskennziffer is set, it is prefixed with "+", the location's country code
                // and its area code in parentheses.
                if (!IsLändervorwahlKennung(number) && StartsWith0(number) && IsAmtskennzifferDefined())
                {
                    number = "+" + tapiParameter.CountryCode + '(' + tapiParameter.AreaCode + ')' + number;
                }
            }
            this.tapiAccess.Call(number);
        }

        private bool IsLändervorwahlKennung(string number)
        {
            return number.StartsWith("+");
        }

        private bool StartsWith0(string number)
        {
            return number.StartsWith("0");
        }

        private bool IsAmtskennzifferDefined()
        {
            return !string.IsNullOrWhiteSpace(callerParameter.FernAmtskennziffer) ||
                   !string.IsNullOrWhiteSpace(callerParameter.OrtsAmtskennziffer);
        }

        private string CreateTapiNumberFrom(string number)
        {
            var phoneNumber = new PhoneNumber(number, callerParameter);
            string countryCode = GetCountryCodeFrom(phoneNumber);
            string areaCode = GetAreaCodeFrom(phoneNumber);
            string callNumber = GetCallNumberFrom(phoneNumber);

            return countryCode + areaCode + callNumber;

        }

        private string GetAreaCodeFrom(PhoneNumber phoneNumber)
        {
            // Null means the input had no area code, so the location's is used; an empty string
            // writes no parentheses.
            string areaCode = phoneNumber.AreaCode ?? tapiParameter.AreaCode;
            return areaCode == string.Empty ? areaCode : "(" + areaCode + ")";
        }

        private string GetCallNumberFrom(PhoneNumber phoneNumber)
        {
            string callNumber = phoneNumber.CallNumber;

            // Both codes are empty for single-part input starting with "0" or "+" and for internal
            // numbers; "0049301234" then becomes "+49301234".
            if (phoneNumber.CountryCode == string.Empty && phoneNumber.AreaCode == string.Empty)
            {
                return ReplaceCountryCodeZerosWithPlus(callNumber);
            }

            return callNumber;
        }

        private string GetCountryCodeFrom(PhoneNumber phoneNumber)
        {
            string countryCode = phoneNumber.CountryCode ?? tapiParameter.CountryCode;
            return countryCode == string.Empty ? countryCode : "+" + countryCode;
        }

        private string ReplaceCountryCodeZerosWithPlus(string number)
        {
            return Regex.Replace(number, "^00", "+");
        }
    }
}
