/*
 * Builds one billing item from a Position_4 XML element, or returns null unless Position_9_3 under
 * the enclosing Leistung element is marked for billing. The item holds the count (default 0), the
 * shares under Position_9_3 and AufteilungsBerechnung, and the data row.
 */
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;

namespace VELVORA.AuftragsexportSN.Model.PortalSn
{
    public class GrenzwiederherstellungPosition4 : IBaseItem
    {
        public const string XmlElementName = "Position_4";

        public int Anzahl { get; set; }
        public List<Anteil> Anteile { get; set; } = new List<Anteil>();
        public List<Anteil> HauptleistungAnteile { get; set; } = new List<Anteil>();
        public DataRow Row { get; set; }

        public static GrenzwiederherstellungPosition4 FromXml(
            XElement element,
            DataRow row)
        {
            if (!IsAbrechnen(element))
                return null;

            // A non-numeric Anzahl makes the int cast throw.
            return new GrenzwiederherstellungPosition4
            {
                Anzahl = (int?)element.Element("Anzahl") ?? 0,		
                Anteile = Anteil.ParseFromPosition9(element, "Position_9_3"),
                HauptleistungAnteile = Anteil.ParseHauptleistungAnteile(element),
                Row = row
            };
        }

        private static bool IsAbrechnen(XElement element)
        {
            return ArtikelstammAbrechnenHelper.IsAbrechnen(element, "Position_9_3");
        }
    }
}
