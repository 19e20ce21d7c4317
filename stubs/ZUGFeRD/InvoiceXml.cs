// Stands in for the s2industries ZUGFeRD library: what CII and UBL writing and reading share
// (namespaces, guideline ids of the profiles, number and date formats).
using System;
using System.Globalization;
using System.Xml.Linq;

namespace s2industries.ZUGFeRD
{
    internal static class InvoiceXml
    {
        public static readonly XNamespace Rsm = "urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100";
        public static readonly XNamespace Ram = "urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100";
        public static readonly XNamespace Udt = "urn:un:unece:uncefact:data:standard:UnqualifiedDataType:100";
        public static readonly XNamespace Qdt = "urn:un:unece:uncefact:data:standard:QualifiedDataType:100";
        public static readonly XNamespace UblInvoice = "urn:oasis:names:specification:ubl:schema:xsd:Invoice-2";
        public static readonly XNamespace Cac = "urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-2";
        public static readonly XNamespace Cbc = "urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-2";
        /// <summary>ZUGFeRD 1.0 documents are rsm:CrossIndustryDocument in this namespace.</summary>
        public static readonly XNamespace Zugferd1 = "urn:ferd:CrossIndustryDocument:invoice:1p0";

        private const string EN16931 = "urn:cen.eu:en16931:2017";

        /// <summary>
        /// The guideline id (BT-24) of a profile; version 2.0 names zugferd.de, later versions
        /// factur-x.eu.
        /// </summary>
        public static string GuidelineId(Profile profile, ZUGFeRDVersion version)
        {
            string family = version == ZUGFeRDVersion.Version20 ? "urn:zugferd.de:2p0:" : "urn:factur-x.eu:1p0:";
            switch (profile)
            {
                case Profile.Minimum: return family + "minimum";
                case Profile.BasicWL: return family + "basicwl";
                case Profile.Basic: return EN16931 + "#compliant#" + family + "basic";
                case Profile.Extended: return EN16931 + "#conformant#" + family + "extended";
                case Profile.XRechnung:
                    return EN16931 + "#compliant#urn:xeinkauf.de:kosit:xrechnung_" + (version == ZUGFeRDVersion.Version20 ? "2.0" : "3.0");
                default: return EN16931;
            }
        }

        public static Profile ProfileOf(string guidelineId)
        {
            string id = (guidelineId ?? string.Empty).ToLowerInvariant();
            if (id.Contains("xrechnung")) return Profile.XRechnung;
            if (id.EndsWith("extended")) return Profile.Extended;
            if (id.EndsWith("basicwl")) return Profile.BasicWL;
            if (id.EndsWith("basic")) return Profile.Basic;
            if (id.EndsWith("minimum")) return Profile.Minimum;
            if (id.EndsWith("comfort") || id.StartsWith(EN16931)) return Profile.Comfort;
            return Profile.Unknown;
        }

        public static bool IsUbl(XElement root)
        {
            return root.Name.Namespace == UblInvoice;
        }

        public static ZUGFeRDVersion GetVersion(XElement root)
        {
            if (root.Name.Namespace == Zugferd1 || root.Name.LocalName == "CrossIndustryDocument")
                return ZUGFeRDVersion.Version1;
            if (IsUbl(root))
                return ZUGFeRDVersion.Version23;
            string guideline = (string)root.Element(Rsm + "ExchangedDocumentContext")?
                .Element(Ram + "GuidelineSpecifiedDocumentContextParameter")?.Element(Ram + "ID");
            return guideline != null && guideline.Contains("zugferd.de:2p0") ? ZUGFeRDVersion.Version20 : ZUGFeRDVersion.Version23;
        }

        public static string Amount(decimal value)
        {
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>Prices, quantities and rates: up to four decimals.</summary>
        public static string Number(decimal value)
        {
            return value.ToString("0.####", CultureInfo.InvariantCulture);
        }

        public static decimal? ParseNumber(XElement element)
        {
            return element == null ? (decimal?)null : decimal.Parse(element.Value.Trim(), CultureInfo.InvariantCulture);
        }

        /// <summary>Date format 102 of CII: yyyyMMdd.</summary>
        public static string Date102(DateTime value)
        {
            return value.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }

        public static DateTime? ParseDate(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;
            text = text.Trim();
            return DateTime.ParseExact(text, text.Length == 8 ? "yyyyMMdd" : "yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        public static T? ParseEnum<T>(string text) where T : struct
        {
            return Enum.TryParse(text?.Trim(), true, out T value) ? value : (T?)null;
        }

        /// <summary>An element only when its text is not empty; XElement drops null content.</summary>
        public static XElement Text(XName name, string value)
        {
            return string.IsNullOrEmpty(value) ? null : new XElement(name, value);
        }

        public static string MimeCode(string filename)
        {
            switch (System.IO.Path.GetExtension(filename ?? string.Empty).ToLowerInvariant())
            {
                case ".pdf": return "application/pdf";
                case ".png": return "image/png";
                case ".jpg": case ".jpeg": return "image/jpeg";
                case ".csv": return "text/csv";
                case ".xlsx": return "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
                default: return "application/octet-stream";
            }
        }
    }
}
