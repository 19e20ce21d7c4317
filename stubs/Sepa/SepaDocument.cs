// Stands in for the Subsembly SEPA library: the file that holds one message.
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Subsembly.Sepa
{
    public class SepaDocument
    {
        private readonly SepaMessageInfo messageInfo;
        private readonly SepaMessage message;

        public SepaDocument(SepaMessageInfo messageInfo, SepaMessage message)
        {
            this.messageInfo = messageInfo;
            this.message = message;
        }

        /// <summary>
        /// Writes the message as an ISO 20022 XML document in UTF-8.
        /// </summary>
        public void WriteDocument(string fileName)
        {
            XNamespace ns = messageInfo.XmlNamespace;
            var document = new XDocument(new XDeclaration("1.0", "UTF-8", null),
                new XElement(ns + "Document", message.ToXml(ns)));
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            using (var writer = XmlWriter.Create(fileName, settings))
                document.Save(writer);
        }
    }
}
