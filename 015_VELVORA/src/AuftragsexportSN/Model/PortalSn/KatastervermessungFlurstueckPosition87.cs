/*
 * Builds a KatastervermessungFlurstueckPosition87 from one XML element and its data row. Fläche
 * becomes Flaeche, Bezeichnung becomes Hinweis, and the two Anteil lists come from Anteil's
 * parsers. Unlike the other position items, FromXml filters and may return null.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace VELVORA.AuftragsexportSN.Model.PortalSn
{
    public class KatastervermessungFlurstueckPosition87 : IBaseItem
    {
        /// <summary>
        /// Compared with LocalName, so a namespace on the ancestor does not stop the match.
        /// </summary>
        private const string PositionElementName = "Position_8_7";

        public decimal Flaeche { get; set; }
        public string Hinweis { get; set; }
        public List<Anteil> Anteile { get; set; } = new List<Anteil>();
        public List<Anteil> HauptleistungAnteile { get; set; } = new List<Anteil>();
        public DataRow Row { get; set; }

        /// <summary>
        /// Returns null for parcels outside Position_8_7 and for elements without ID and Fläche;
        /// callers must skip nulls.
        /// </summary>
        public static KatastervermessungFlurstueckPosition87 FromXml(
            XElement element,
            DataRow row)
        {
            // E.g. an element with ID and Fläche but no Position_8_7 ancestor still gives null.
            if (!IsInPosition87(element) || element.Element("ID") == null || element.Element("Fläche") == null)
                return null;

            return new KatastervermessungFlurstueckPosition87
            {
                Flaeche = (decimal?)element.Element("Fläche") ?? 0,
                Hinweis = (string)element.Element("Bezeichnung"),
                Anteile = Anteil.ParseFromAncestor(element),
                HauptleistungAnteile = Anteil.ParseHauptleistungAnteile(element),
                Row = row
            };
        }

        /// <summary>
        /// True when an ancestor at any depth is named Position_8_7, not only the parent.
        /// </summary>
        private static bool IsInPosition87(XElement element)
        {
            return element.Ancestors().Any(a => a.Name.LocalName == PositionElementName);
        }
    }
}
