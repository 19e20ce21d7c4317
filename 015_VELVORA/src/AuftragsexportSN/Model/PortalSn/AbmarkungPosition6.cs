/*
 * Turns the children of a Position_6 XML element into one item per sub-position. Only children
 * named Position_6_1 through Position_6_5 whose Art is OhneZusammenhang are kept. Each item stores
 * its count and a source label built from the name, e.g. "6.3" for Position_6_3. It also stores
 * the shares under Position_9_5 and under AufteilungsBerechnung, both found through the enclosing
 * Leistung element by Anteil, together with the data row passed in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace VELVORA.AuftragsexportSN.Model.PortalSn
{
    public class AbmarkungPosition6 : IBaseItem
    {
        public const string RootXmlElementName = "Position_6";

        private const string prefix = "Position_6_";

        public int Anzahl { get; set; }
        public List<Anteil> Anteile { get; set; } = new List<Anteil>();
        public List<Anteil> HauptleistungAnteile { get; set; } = new List<Anteil>();
        public string abmarkuQuelle { get; set; }
        public DataRow Row { get; set; }

        public static IEnumerable<AbmarkungPosition6> FromPosition6(
            XElement element,
            DataRow row)
        {
            // ToList evaluates the query immediately, so callers get a fixed list instead of a
            // query that re-reads the XML.
            return element.Elements()
                .Where(position => IsSupportedPositionElement(position.Name.LocalName))
                .Where(position => IsOhneZusammenhang(position))
                .Select(e => FromXml(e, row))
                .ToList();
        }

        private static bool IsOhneZusammenhang(XElement element)
        {
            var art = (string)element.Element("Art");
            return art == "OhneZusammenhang";
        }

        public static AbmarkungPosition6 FromXml(XElement element, DataRow row)
        {
            var quelle = GetAbmarkuQuelle(element.Name.LocalName);

            // A missing Anzahl gives 0, while non-numeric text makes the int cast throw.
            return new AbmarkungPosition6
            {
                Anzahl = (int?)element.Element("Anzahl") ?? 0,
                abmarkuQuelle = quelle,
                Anteile = Anteil.ParseFromPosition9(element, "Position_9_5"),
                HauptleistungAnteile = Anteil.ParseHauptleistungAnteile(element),
                Row = row
            };
        }

        private static bool IsSupportedPositionElement(string elementName)
        {
            var nummer = GetPositionNumber(elementName);

            // A null number from an unusable name fails both comparisons, so that child is
            // skipped.
            return nummer >= 1 && nummer <= 5;
        }

        private static string GetAbmarkuQuelle(string elementName)
        {
            var nummer = GetPositionNumber(elementName);

            if (nummer is null)
                return null;

            return $"6.{nummer}";
        }

        private static int? GetPositionNumber(string elementName)
        {
            if (IsInvalidElementName(elementName))
                return null;

            // Takes the text after the prefix, e.g. Position_6_3 gives "3" and so 3; Position_6_x
            // gives null.
            var nummerText = elementName.Substring(AbmarkungPosition6.prefix.Length);

            if (!int.TryParse(nummerText, out var nummer))
                return null;

            return nummer;
        }

        private static bool IsInvalidElementName(string elementName)
        {
            return string.IsNullOrWhiteSpace(elementName) ||
                   !elementName.StartsWith(prefix);
        }
    }
}
