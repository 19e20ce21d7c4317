/*
 * Supplies RSA providers for signing and verifying by loading key XML from embedded resources, and
 * can generate a new key pair as XML files.
 */
using System.Security.Cryptography;
using System.Reflection;
using System.IO;

namespace VELVORA.BsLizSig.Security
{
    /// <summary>
    /// Loads RSA keys from embedded resources named "&lt;XmlNamespace&gt;.&lt;name&gt;.xml", for
    /// example VELVORA.BsLizSig.public.xml.
    /// </summary>
    class KeyManager
    {
        public static string XmlNamespace = "VELVORA.BsLizSig";

        public RSACryptoServiceProvider CreatePrivateProvider()
        {
            return CreateProvider("private");
        }

        public RSACryptoServiceProvider CreatePublicProvider()
        {
            return CreateProvider("public");
        }

        private RSACryptoServiceProvider CreateProvider(string name)
        {
            // The resource name is built from XmlNamespace, so changing that field or the
            // resources' namespace affects both loaders.
            string xml = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format("{0}.{1}.xml", XmlNamespace, name))).ReadToEnd();
            var provider = new RSACryptoServiceProvider();
            provider.FromXmlString(xml);
            return provider;
        }

        public void CreateKeys()
        {
            // A new provider generates a fresh key pair; the public XML omits the private
            // parameters and the private XML includes them.
            var provider = new RSACryptoServiceProvider();
            var xml = provider.ToXmlString(false);
            // Relative names, so both files go to the current working directory, and
            // File.CreateText overwrites them if present.
            Write("public.xml", xml);
            xml = provider.ToXmlString(true);
            Write("private.xml", xml);
        }

        private void Write(string fileName, string xml)
        {
            using (var sw = File.CreateText(fileName))
            {
                sw.Write(xml);
            }
        }
    }
}
