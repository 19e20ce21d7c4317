/*
 * Splits a dialled number into country code, area code and subscriber number. The constructor cuts
 * the text at its first letter and splits it on separator characters into at most three parts.
 * Input without separators is kept whole, and other input goes to Parse, which reads the parts by
 * a leading "00", "0" or "+". A null CountryCode or AreaCode means the input gave none and the
 * caller should use its default, while an empty string means none should be dialled. Leading zeros
 * of the subscriber number are moved onto the area or country code.
 */
using System.Linq;
using System.Text.RegularExpressions;
using VELVORA.Core.Contracts.Phone;

namespace VELVORA.Core.IO.Phone
{
    public class PhoneNumber : IPhoneNumber
    {
        private const int splitCount = 3;
        private readonly ICallerParameter callerParameter;
        /// <summary>
        /// With splitCount 3 the last part keeps any further separators, e.g. "030/123-45-67"
        /// splits to "030", "123" and "45-67", so these characters are stripped again after
        /// parsing.
        /// </summary>
        private readonly string[] splitCharacters = { "(", ")", "/", "\\", "-", ".", " " };
        public string CountryCode { get; private set; }
        public string AreaCode { get; private set; }
        public string CallNumber { get; private set; }

        /// <summary>
        /// PhoneNumbnen can either contain empty strings or <c>null</c>.
        /// </summary>
        public PhoneNumber(string number, ICallerParameter callerParameter)
        {
            this.callerParameter = callerParameter;
            number = RemoveComment(number);
            var splittedparts = CreateNumberParts(number);
            if (splittedparts.Length <= 1)
            {
                CallNumber = number;
                bool isInternal = IsInternalNumber(number);
                // Internal numbers and numbers starting with "0" or "+" get empty codes; a longer
                // number without a prefix, e.g. "5551234", gets null codes so the caller adds its
                // defaults.
                string areaAndCountry = IsAreaInternalCallNumber(number) && !isInternal ? null : string.Empty;
                CountryCode = areaAndCountry;
                AreaCode = areaAndCountry;
                if (!isInternal)
                {
                    CallNumber = RemoveSplitCharacters(CallNumber);
                }
            }
            else if(splittedparts.Length > 1)
            {
                Parse(splittedparts);
                // Parse always leaves CallNumber non-null, which the Replace calls here need.
                string extractedNumber = RemoveSplitCharacters(CallNumber);
                // Removes leading zeros or a single leading "+" that remain in the subscriber
                // part.
                CallNumber = RemoveCountryCodePrefix(extractedNumber);
            }            
        }

        private bool IsAreaInternalCallNumber(string number)
        {
            return !number.StartsWith("0") && !number.StartsWith("+");
        }

        private string RemoveCountryCodePrefix(string number)
        {
            return Regex.Replace(number, @"^0+|^\+", string.Empty);
        }

        private string RemoveSplitCharacters(string number)
        {
            return splitCharacters.Aggregate(number, (current, character) => current.Replace(character, string.Empty));
        }

        private string[] CreateNumberParts(string number)
        {
            return number.Split(splitCharacters, splitCount, System.StringSplitOptions.RemoveEmptyEntries);
        }

        public static bool IsValid(string number)
        {
            // Only the first character is checked, so "+abc" passes.
            return number.Length > 0 && (char.IsDigit(number[0]) || number.StartsWith("+"));
        }

        private bool IsInternalNumber(string number)
        {
            return number.Length <= callerParameter.TelefonIntern;
        }

        private void Parse(string[] numberParts)
        {
            // "0049 30 1234" gives country "49", area "30" and number "1234"; with only two parts
            // CallNumber stays null until the end of Parse.
            if (numberParts[0].StartsWith("00"))
            {
                CountryCode = numberParts[0].Substring(2);
                AreaCode = numberParts[1];
                if (numberParts.Length == splitCount)
                {
                    CallNumber = numberParts[2];
                }
            }
            else if (numberParts[0].StartsWith("0"))
            {
                // "030/123-45" gives area "30" and number "12345"; CountryCode stays null, so a
                // default is used later.
                AreaCode = RemoveLeadingZero(numberParts[0]);
                CallNumber = numberParts[1] + (numberParts.Length == splitCount ? numberParts[2] : string.Empty);
            }
            else if (numberParts[0].StartsWith("+"))
            {
                CountryCode = numberParts[0].Substring(1);
                AreaCode = numberParts[1];
                if (numberParts.Length == splitCount)
                {
                    CallNumber = numberParts[2];
                }
            }
            else
            {
                // Without a prefix the parts are joined and both codes stay null.
                CallNumber = string.Join(string.Empty, numberParts);
            }
            if (StartCallNumberWith0())
            {
                Add0BereichToVorwahl();
            }

            if (CallNumber == null)
            {
                CallNumber = string.Empty;
            }
        }

        private void Add0BereichToVorwahl()
        {
            // StartCallNumberWith0 guarantees a leading "0", so the do-while moves at least one
            // character; area "30" with number "0012" becomes area "3000" and number "12".
            int firstDigitNotZeroIndex = 0;
            do
            {
                firstDigitNotZeroIndex++;
            }
            while (CallNumber.Length > firstDigitNotZeroIndex && CallNumber[firstDigitNotZeroIndex] == '0');
            string zerosToAdd = CallNumber.Substring(0, firstDigitNotZeroIndex);
            CallNumber = CallNumber.Substring(firstDigitNotZeroIndex);

            if (!string.IsNullOrEmpty(AreaCode))
            {
                AreaCode += zerosToAdd;                
            }
            else if (!string.IsNullOrEmpty(CountryCode))
            {
                CountryCode += zerosToAdd;
            }
        }

        private bool StartCallNumberWith0()
        {
            if (!(string.IsNullOrEmpty(AreaCode) && string.IsNullOrEmpty(CountryCode)))
            {
                return (CallNumber != null && CallNumber.StartsWith("0"));
            }

            return false;
        }

        /// <summary>
        /// Everything from the first letter on is dropped, e.g. "030 1234 office" becomes "030 1234
        /// ".
        /// </summary>
        private string RemoveComment(string number)
        {
            for (int index = 0; index < number.Length; index++)
            {
                if (char.IsLetter(number, index))
                {
                    number = number.Substring(0, index);
                    break;
                }
            }
            return number;
        }

        private string RemoveLeadingZero(string number)
        {
            if (!number.StartsWith("0"))
            {
                return number;
            }
            return number.Substring(1);
        }
    }
}
