using System;
using System.Security.Cryptography;
using System.Text;
using VELVORA.GEObüro.Text;

namespace VELVORA.GEObüro.Data
{
    public class BüroKurzname
    {
        public BüroKurzname(VELVORA.GEObüro.Contracts.IO.ILizenzManager lizenzManager)
        {
            // Without a licence manager, Value is null.
            Value = lizenzManager?.BueroKurzname;
        }

        public string Value { get; }
    }

    public class BüroKurznamePasswort
    {
        private readonly BüroKurzname büroKurzname;

        public BüroKurznamePasswort(BüroKurzname büroKurzname)
        {
            this.büroKurzname = büroKurzname;

            Name = büroKurzname.Value
            ?.Replace("#",
                     "");
        }

        public string Name { get; private set; }

        /// <summary>
        /// Hashes the full Value, including any '#' that Name drops; a null Value throws.
        /// </summary>
        public string GetPassword()
        {
            var sha1cs = new SHA1CryptoServiceProvider();

            // Enkodiert die Ausgangszeichenfolge in eine Bytefolge.
            var buffer = Encoding.Default.GetBytes(büroKurzname.Value);

            // Gives 40 upper-case hex digits, because BitConverter's dashes are removed.
            return BitConverter.ToString(sha1cs.ComputeHash(buffer))
            .Replace("-",
                     "");
        }
    }
}
