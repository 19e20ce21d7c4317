/*
 * Builds a SonderungPosition7Item from an XML element and its data row. It holds only the row and
 * the two Anteil lists from Anteil's parsers. Its FromXml filters nothing and never returns null,
 * unlike the Position_8_7 item.
 */
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;

namespace VELVORA.AuftragsexportSN.Model.PortalSn
{
    public class SonderungPosition7Item : IBaseItem
    {
        public List<Anteil> Anteile { get; set; } = new List<Anteil>();
        public List<Anteil> HauptleistungAnteile { get; set; } = new List<Anteil>();
        public DataRow Row { get; set; }

        public static SonderungPosition7Item FromXml(
            XElement element,
            DataRow row)
        {
            return new SonderungPosition7Item
            {
                Anteile = Anteil.ParseFromAncestor(element),
                HauptleistungAnteile = Anteil.ParseHauptleistungAnteile(element),
                Row = row
            };
        }
    }
}
