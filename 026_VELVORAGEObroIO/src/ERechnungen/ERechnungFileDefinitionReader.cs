/*
 * Detects how an e-invoice XML file is built: its profile and version come from the ZUGFeRD
 * library, and its syntax, UBL or CII, comes from the name of the root element. The file is opened
 * separately for each of the three values. Any failure is wrapped in one exception whose inner
 * exception carries the cause.
 */
using System;
using System.Xml;
using s2industries.ZUGFeRD;

namespace VELVORA.GEObüro.IO.ERechnungen
{
    public class ERechnungFileDefinitionReader
    {
        public ERechnungFileDefinition Read(string filePath)
        {
            var fileDefinition = new ERechnungFileDefinition();
            try
            {
                fileDefinition.Profile = GetERechnungProfile(filePath);
                fileDefinition.Version = GetFileVersionFrom(filePath);
                fileDefinition.Format = GetFileFormatFrom(filePath);
            }
            catch (Exception e)
            {
                throw new Exception(
                    $"Das E-Rechnung Format der Datei konnte nicht ausgelesen werden.",
                    e);
            }
            return fileDefinition;
        }

        private ZUGFeRDFormats GetFileFormatFrom(string filePath)
        {
            var root = GetRootElementFromXml(filePath);
            return GetERechnungFormatFromRootElement(root);
        }

        private XmlElement GetRootElementFromXml(string filePath)
        {
            // Setting XmlResolver to null stops the document from resolving external references
            // such as DTDs while it loads.
            var doc = new XmlDocument { XmlResolver = null };
            doc.Load(filePath);
            return doc.DocumentElement;
        }

        private ZUGFeRDFormats GetERechnungFormatFromRootElement(XmlElement root)
        {
            var rootName = GetElementNameFrom(root);
            return GetERechnungFormatFromRootName(rootName);
        }

        private ZUGFeRDFormats GetERechnungFormatFromRootName(string rootName)
        {
            // A root element with the prefix "ubl:" or the local name "Invoice" or "CreditNote"
            // counts as UBL, whatever its prefix. Every other root is treated as CII, and so is a
            // missing root.
            var localName = rootName.Substring(rootName.IndexOf(':') + 1).ToLower();
            // Example: "rsm:CrossIndustryInvoice" gives the local name "crossindustryinvoice" and
            // so CII; "Invoice" has no colon, so IndexOf returns -1, the whole name is compared,
            // and the result is UBL.
            if (rootName.ToLower().StartsWith("ubl:") || localName == "invoice" || localName == "creditnote")
                return ZUGFeRDFormats.UBL;
            return ZUGFeRDFormats.CII;
        }

        private string GetElementNameFrom(XmlElement root)
        {
            return root?.Name ?? string.Empty;
        }

        private Profile GetERechnungProfile(string filePath)
        {
            var invoice = InvoiceDescriptor.Load(filePath);
            return invoice.Profile;
        }

        private ZUGFeRDVersion GetFileVersionFrom(string filePath)
        {
            return InvoiceDescriptor.GetVersion(filePath);
        }
    }
}
