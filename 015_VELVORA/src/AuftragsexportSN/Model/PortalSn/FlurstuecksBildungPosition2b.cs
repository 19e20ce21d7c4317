/*
 * Builds one billing item from a Flurstück XML element. It returns null when the element lacks an
 * ID or Fläche child, or when Position_9_1 under the enclosing Leistung element is not marked for
 * billing. Area, category and Bezeichnung come from direct children matched by local name only.
 * The item also takes the shares under Position_9_1, those under AufteilungsBerechnung and the
 * data row passed in.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace VELVORA.AuftragsexportSN.Model.PortalSn
{
    public class FlurstuecksBildungPosition2b : IBaseItem
    {
        public const string XmlElementName = "Flurstück";

        public decimal Flaeche { get; set; }
        public int Kategorie { get; set; }
        public List<Anteil> Anteile { get; set; } = new List<Anteil>();
        public List<Anteil> HauptleistungAnteile { get; set; } = new List<Anteil>();
        public string Hinweis { get; set; }
        public DataRow Row { get; set; }

        public static FlurstuecksBildungPosition2b FromXml(
     XElement element,
     DataRow row)
        {
            if (!IsFlurstueckDataRow(element))
                return null;

            if (!IsAbrechnen(element))
                return null;

            // Fläche is known to be present after the check above; a missing Kategorie gives 0,
            // and non-numeric text in either field makes its cast throw.
            return new FlurstuecksBildungPosition2b
            {
                Flaeche = (decimal?)GetElementByLocalName(element, "Fläche") ?? 0,
                Kategorie = (int?)GetElementByLocalName(
                    element,
                    "Kategorie") ?? 0,

                Hinweis = (string)GetElementByLocalName(element,
                    "Bezeichnung"),
                Anteile = Anteil.ParseFromPosition9(element, "Position_9_1"),
                HauptleistungAnteile = Anteil.ParseHauptleistungAnteile(element),
                Row = row
            };
        }

        private static bool IsAbrechnen(XElement element)
        {
            return ArtikelstammAbrechnenHelper.IsAbrechnen(element, "Position_9_1");
        }

        private static bool IsFlurstueckDataRow(XElement element)
        {
            return GetElementByLocalName(element, "ID") != null
                   && GetElementByLocalName(element, "Fläche") != null;
        }

        /// <summary>
        /// Matches direct children by local name only, so a namespaced child is found as well; a
        /// null element gives null.
        /// </summary>
        private static XElement GetElementByLocalName(
      XElement element,
      string localName)
        {
            if (element == null)
                return null;

            return element.Elements()
                .FirstOrDefault(child =>
                    child.Name.LocalName == localName);
        }
    }
}
