// Stands in for the Subsembly SEPA library: the BIC.
using System;
using System.Text.RegularExpressions;

namespace Subsembly.Sepa
{
    /// <summary>
    /// A bank identifier code (ISO 9362): 8 or 11 characters.
    /// </summary>
    public class SepaBIC
    {
        internal string BIC { get; }

        public SepaBIC(string bic)
        {
            if (!IsValid(bic))
                throw new ArgumentException("Ungültige BIC: " + bic, nameof(bic));
            BIC = bic;
        }

        public static string Capture(string text)
        {
            return text?.Replace(" ", "").ToUpperInvariant();
        }

        public static bool IsValid(string bic)
        {
            return bic != null && Regex.IsMatch(bic, "^[A-Z]{6}[A-Z0-9]{2}([A-Z0-9]{3})?$");
        }
    }
}
