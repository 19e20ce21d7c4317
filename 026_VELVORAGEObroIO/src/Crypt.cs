/*
 * Signs text or bytes with an RSA key and checks such signatures, using SHA1 hashes and PKCS#1
 * formatting. The static constructor loads the key once and shares one hash object, formatter,
 * deformatter and code page 1252 encoding across all calls. String overloads convert through that
 * encoding and delegate to the byte overloads.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;
using System.Text;

namespace VELVORA.GEObüro.IO
{
    internal sealed class Crypt
    {
        private static string privateKey =
            "<RSAKeyValue>RSA_PRIVATE_KEY_PLACEHOLDER</RSAKeyValue>";

        private static RSAPKCS1SignatureFormatter rsaFormatter;
        private static RSAPKCS1SignatureDeformatter rsaDeformatter;
        private static SHA1Managed sha1;
        private static Encoding encoding;


        static Crypt()
        {
            sha1 = new SHA1Managed();
            var rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(privateKey);
            rsaFormatter = new RSAPKCS1SignatureFormatter(rsa);
            rsaFormatter.SetHashAlgorithm("SHA1");
            encoding = Encoding.GetEncoding(1252);
            rsaDeformatter = new RSAPKCS1SignatureDeformatter(rsa);
            rsaDeformatter.SetHashAlgorithm("SHA1");
        }

        public static string CreateSignature(string text)
        {
            if (text == null)
                return null;

            return CreateSignature(encoding.GetBytes(text));
        }

        public static string CreateSignature(byte[] data)
        {
            if (data == null)
                return null;

            byte[] daten2 = sha1.ComputeHash(data);
            byte[] output = rsaFormatter.CreateSignature(daten2);

            // The raw signature bytes are turned into a string with the same encoding, and the
            // string overload of ValidateSignature turns them back into bytes.
            return encoding.GetString(output);
        }

        public static bool ValidateSignature(string text, string signatureText)
        {
            // Null inputs become empty arrays, so this overload never reaches the both-null
            // shortcut below.
            byte[] data = text != null ? encoding.GetBytes(text) : new byte[0];
            byte[] signature = signatureText != null ? encoding.GetBytes(signatureText) : new byte[0];

            return ValidateSignature(data, signature);
        }

        public static bool ValidateSignature(byte[] daten, byte[] signature)
        {
            if (daten == null && signature == null)
                return true;

            // When daten is null, the empty array is passed on as the hash itself, not as the hash
            // of empty data.
            byte[] daten2 = daten != null ? sha1.ComputeHash(daten) : new byte[0];

            return rsaDeformatter.VerifySignature(daten2, signature);
        }
    }
}
