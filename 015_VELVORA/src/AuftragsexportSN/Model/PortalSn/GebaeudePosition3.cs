/*
 * Builds one billing item from a Position_3Gebäude XML element. It returns null unless
 * Position_9_2 under the enclosing Leistung element is marked for billing. Direct children supply
 * the flags, count, area and text, and missing values fall back to false, 0 or null. The shares
 * come from Position_9_2 and from AufteilungsBerechnung.
 */
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;

namespace VELVORA.AuftragsexportSN.Model.PortalSn
{
    public class GebaeudePosition3 : IBaseItem
    {
        public const string XmlElementName = "Position_3Gebäude";

        public bool Vor1991 { get; set; }
        public bool AnmerkungAktiv { get; set; }
        public int Anzahl { get; set; }
        public decimal Fläche { get; set; }
        public List<Anteil> Anteile { get; set; } = new List<Anteil>();
        public List<Anteil> HauptleistungAnteile { get; set; } = new List<Anteil>();
        public string Text { get; set; }
        public DataRow Row { get; set; }

        public static GebaeudePosition3 FromXml(
            XElement element,
            DataRow row)
        {
            if (!IsAbrechnen(element))
                return null;

            // Read once so that the Vor1991 flag can be derived from it.
            var art = (string)element.Element("Art");

            return new GebaeudePosition3
            {
                Vor1991 = GetVor1991FromXmlElement(art),
                AnmerkungAktiv = (bool?)element.Element("AnmerkungAktiv") ?? false,
                Anzahl = (int?)element.Element("Anzahl") ?? 0,
                Fläche = (decimal?)element.Element("Fläche") ?? 0,
                Text = (string)element.Element("Text"),
                Anteile = Anteil.ParseFromPosition9(element, "Position_9_2"),
                HauptleistungAnteile = Anteil.ParseHauptleistungAnteile(element),
                Row = row
            };
        }

        private static bool IsAbrechnen(XElement element)
        {
            return ArtikelstammAbrechnenHelper.IsAbrechnen(element, "Position_9_2");
        }

        /// <summary>
        /// True only when Art is exactly "_3_2"; any other value or a missing Art gives false.
        /// </summary>
        private static bool GetVor1991FromXmlElement(string art)
        {
            return art == "_3_2";
        }
    }
}
