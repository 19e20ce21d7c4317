// Stands in for the Subsembly SEPA library: the IBAN.
using System;
using System.Text.RegularExpressions;

namespace Subsembly.Sepa
{
    /// <summary>
    /// An international bank account number, checked by its ISO 13616 check digits.
    /// </summary>
    public class SepaIBAN
    {
        public string IBAN { get; }

        public SepaIBAN(string iban)
        {
            if (!IsValid(iban))
                throw new ArgumentException("Ungültige IBAN: " + iban, nameof(iban));
            IBAN = iban;
        }

        /// <summary>
        /// Builds the IBAN of a German account: bank code and the account number padded to ten digits.
        /// </summary>
        public SepaIBAN(string countryCode, string bankCode, string acctNo)
        {
            string bban = bankCode + acctNo.PadLeft(10, '0');
            int check = 98 - Mod97(bban + countryCode + "00");
            IBAN = countryCode + check.ToString("00") + bban;
        }

        /// <summary>
        /// The IBAN as typed, without blanks and in capitals.
        /// </summary>
        public static string Capture(string text)
        {
            return text?.Replace(" ", "").ToUpperInvariant();
        }

        public static bool IsValid(string iban)
        {
            if (iban == null || !Regex.IsMatch(iban, "^[A-Z]{2}[0-9]{2}[A-Z0-9]{11,30}$"))
                return false;
            return Mod97(iban.Substring(4) + iban.Substring(0, 4)) == 1;
        }

        public static string GetGermanBankCode(string iban) => iban.Substring(4, 8);

        public static string GetGermanAcctNo(string iban) => iban.Substring(12, 10);

        /// <summary>
        /// The remainder by 97 of the number that the text spells, letters counting A=10 to Z=35.
        /// </summary>
        private static int Mod97(string text)
        {
            int rest = 0;
            foreach (char c in text)
                foreach (char digit in char.IsLetter(c) ? (c - 'A' + 10).ToString() : c.ToString())
                    rest = (rest * 10 + digit - '0') % 97;
            return rest;
        }
    }
}
