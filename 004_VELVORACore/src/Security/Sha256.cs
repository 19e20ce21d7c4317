/*
 * Hashes text with SHA-256 over its UTF-8 bytes and returns the digest as 64 uppercase hex
 * characters with BitConverter's dashes stripped; null or empty text gives an empty string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace VELVORA.Core.Security
{
    public class Sha256
    {
        public static string ToHash(string text)
        {
            if (!String.IsNullOrEmpty(text))
            {
                //Get the UTF8 Encoded String
                Byte[] encodedBytes = Encoding.UTF8.GetBytes(text);

                // Hilfsklasse fuer den Hash
                SHA256Managed cryptHandler = new SHA256Managed();
                Byte[] hash = cryptHandler.ComputeHash(encodedBytes);
                return BitConverter.ToString(hash).Replace("-", string.Empty);
            }
            return String.Empty;
        }
    }
}
