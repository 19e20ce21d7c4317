// Stands in for the Subsembly SEPA library: its text helpers.
using System.Linq;

namespace Subsembly.Sepa
{
    public static class SepaUtil
    {
        private const string Charset = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789/-?:().,'+ ";

        /// <summary>
        /// Replaces every character outside the SEPA character set.
        /// </summary>
        public static string EnforceCharset(string text, char replacement)
        {
            return text == null ? null : new string(text.Select(c => Charset.IndexOf(c) >= 0 ? c : replacement).ToArray());
        }
    }
}
