/*
 * Signs a byte array with the embedded private key and checks a signature against it with the
 * embedded public key.
 */
using System.Security.Cryptography;

namespace VELVORA.BsLizSig.Security
{
    /// <summary>
    /// Signiert und Prüft die Inhalte 
    /// </summary>
    class Signierer
    {
        private readonly KeyManager keyManager = new KeyManager();
        private byte[] content;

        /// <param name="content">Das itst oder istx</param>
        public Signierer(byte[] content)
        {
            this.content = content;
        }

        public bool Verify(byte[] signatur)
        {
            var provider = keyManager.CreatePublicProvider();
            using (var hash = new SHA1Managed())
            {
                // Verify hashes the content with SHA-1 itself and checks that hash, matching
                // GetSignatur, which signs with SHA-1; both sides must change their hash together.
                var hashByte = hash.ComputeHash(content);
                return provider.VerifyHash(hashByte, null, signatur);
            }
        }

        public byte[] GetSignatur()
        {
            var provider = keyManager.CreatePrivateProvider();
            return provider.SignData(content, 0, content.Length, new SHA1CryptoServiceProvider());
        }
    }
}
