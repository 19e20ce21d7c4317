/*
 * Treats up to ten characters that parse as a long as an account number, and builds a German IBAN
 * from it and a bank code via Subsembly.Sepa.
 */
using Subsembly.Sepa;

namespace VELVORA.GEObüro.Data
{
    public class KontonummerConverter
    {
        public bool IsKontonummer(string kontonrText)
        {
            return !string.IsNullOrEmpty(kontonrText) && kontonrText.Length <= 10 && long.TryParse(kontonrText, out _);
        }

        public string ConvertToIban(string kontonummer, string blz)
        {
            var iban = new SepaIBAN("DE", blz, kontonummer);
            return iban.IBAN;
        }
    }
}
