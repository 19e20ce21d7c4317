/*
 * Treats up to ten characters that parse as a long as an account number, and turns account number
 * plus bank code into a German IBAN via SepaIBAN.
 */
using Subsembly.Sepa;

namespace VELVORA.GEObüro.Data;

public class KontonummerConverter
{
    public bool IsKontonummer(string kontonrText)
    {
        return !string.IsNullOrEmpty(kontonrText) && kontonrText.Length <= 10 && long.TryParse(kontonrText, out var i);
    }

    public string ConvertToIban(string kontonummer, string blz)
    {
        SepaIBAN iban = new SepaIBAN("DE", blz, kontonummer);

        return iban.IBAN;
    }
}
