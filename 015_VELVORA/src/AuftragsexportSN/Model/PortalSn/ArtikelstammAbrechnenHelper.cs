/*
 * Decides whether a position is billed. From the nearest ancestor whose name starts with Leistung,
 * it takes the first child with the given name and reads that child's Abrechnen element. Only the
 * exact text "true" counts, and any missing step gives false.
 */
using System.Linq;
using System.Xml.Linq;

namespace VELVORA.AuftragsexportSN.Model.PortalSn
{
    internal static class ArtikelstammAbrechnenHelper
    {
        public static bool IsAbrechnen(XElement element, string positionName)
        {
            var abrechnen = element
                .Ancestors()
                .FirstOrDefault(a => a.Name.LocalName.StartsWith("Leistung"))?
                .Elements()
                .FirstOrDefault(e => e.Name.LocalName == positionName)?
                .Element("Abrechnen");

            return (string)abrechnen == "true";
        }
    }
}
