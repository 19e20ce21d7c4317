/*
 * Builds a SicherungGrenzmarkenPosition82 from an XML element and its data row. Anzahl is 0 when
 * the child is missing, and non-integer text makes the cast throw. The Anteil lists come from
 * Anteil's two parsers. FromXml never returns null.
 */
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;

namespace VELVORA.AuftragsexportSN.Model.PortalSn
{
    public class SicherungGrenzmarkenPosition82 : IBaseItem
    {
        public int Anzahl { get; set; }
        public List<Anteil> Anteile { get; set; } = new List<Anteil>();
        public List<Anteil> HauptleistungAnteile { get; set; } = new List<Anteil>();
        public DataRow Row { get; set; }

        public static SicherungGrenzmarkenPosition82 FromXml(
            XElement element,
            DataRow row)
        {
            return new SicherungGrenzmarkenPosition82
            {
                Anzahl = (int?)element.Element("Anzahl") ?? 0,
                Anteile = Anteil.ParseFromAncestor(element),
                HauptleistungAnteile = Anteil.ParseHauptleistungAnteile(element),
                Row = row
            };
        }
    }
}
