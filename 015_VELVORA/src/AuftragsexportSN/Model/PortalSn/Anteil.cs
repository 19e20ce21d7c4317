/*
 * Reads shares, each a KostenträgerID and a Wert, from Anteile elements in the XML, and turns the
 * share of a set of IDs into a fraction string. An Anteile element is found below a given element,
 * in the subtrees of its ancestors, or below a named child of the enclosing Leistung element.
 * Entries whose value parses to 0 are dropped. GetWertFractionForKostenträger sums the values of
 * the matching entries and sets that sum over the sum of all shares, with every value read through
 * ParseWert.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace VELVORA.AuftragsexportSN.Model.PortalSn
{
    public class Anteil
    {
        public Anteil() { }

        /// <summary>
        /// Used as the fraction when there are no shares, and as the value of an Anteil element
        /// that has no Wert child.
        /// </summary>
        public const string Standardwert = "1";
        private const string AnteilElementName = "Anteil";
        private const string AnteileElementName = "Anteile";

        public int KostenträgerID { get; set; }

        public string Wert { get; set; }

        /// <summary>
        /// Searches outward from the position element as FindAnteileElement describes, and gives an
        /// empty list when nothing is found.
        /// </summary>
        public static List<Anteil> ParseFromAncestor(XElement positionElement)
        {
            var result = new List<Anteil>();

            var anteileElement = FindAnteileElement(positionElement);
            if (anteileElement != null)
                result = ParseAnteileElement(anteileElement);

            return result;
        }

        /// <summary>
        /// Only the first Anteile element in document order, at any depth below the element, is
        /// used; a null element gives an empty list.
        /// </summary>
        public static List<Anteil> ParseAnteileFromDescendants(XElement element)
        {
            var result = new List<Anteil>();

            if (element != null)
            {
                var anteileElement = element.Descendants()
                    .FirstOrDefault(d => d.Name.LocalName == AnteileElementName);

                if (anteileElement != null)
                    result = ParseAnteileElement(anteileElement);
            }

            return result;
        }

        private static List<Anteil> ParseAnteileElement(XElement anteileElement)
        {
            // Only direct Anteil children count; entries whose Wert is 0 or unparsable are
            // dropped, while a missing Wert falls back to "1" and is kept.
            return anteileElement
                .Elements(AnteilElementName)
                .Select(FromXml)
                .Where(a => ParseWert(a.Wert) != 0)
                .ToList();
        }

        /// <summary>
        /// Takes the first direct child of the nearest Leistung ancestor with the given local name,
        /// e.g. Position_9_1, and reads the first Anteile below it; the result is empty if either
        /// one is missing.
        /// </summary>
        public static List<Anteil> ParseFromPosition9(XElement positionElement, string position9ElementName)
        {
            if (!TryGetLeistungElement(positionElement, out var leistungElement))
                return new List<Anteil>();

            var position9 = leistungElement.Elements()
                .FirstOrDefault(e => e.Name.LocalName == position9ElementName);

            return ParseAnteileFromDescendants(position9);
        }

        /// <summary>
        /// Follows the same route as ParseFromPosition9, but through the AufteilungsBerechnung
        /// child of the Leistung ancestor.
        /// </summary>
        public static List<Anteil> ParseHauptleistungAnteile(XElement positionElement)
        {
            if (!TryGetLeistungElement(positionElement, out var leistungElement))
                return new List<Anteil>();

            var abrechnungBerechnung = leistungElement.Elements()
                .FirstOrDefault(e => e.Name.LocalName == "AufteilungsBerechnung");

            return ParseAnteileFromDescendants(abrechnungBerechnung);
        }

        /// <summary>
        /// True when every value parses to the same number, so "1" and "1.0" count as equal; null
        /// or empty gives false.
        /// </summary>
        public static bool IsGleichaufteilung(List<Anteil> anteile)
        {
            if (anteile == null || anteile.Count == 0)
                return false;

            var firstWert = ParseWert(anteile[0].Wert);

            return anteile.All(a => ParseWert(a.Wert) == firstWert);
        }

        private static XElement FindAnteileElement(XElement element)
        {
            if (element == null)
                return null;

            // Ancestors run from the parent upward, so the nearest ancestor whose subtree holds an
            // Anteile element wins; that subtree also covers the element itself and its siblings.
            foreach (var ancestor in element.Ancestors())
            {
                var anteileElement = ancestor.Descendants()
                    .FirstOrDefault(d => d.Name.LocalName == AnteileElementName);

                if (anteileElement != null)
                    return anteileElement;
            }

            return null;
        }

        private static bool TryGetLeistungElement(XElement positionElement, out XElement leistungElement)
        {
            // The nearest ancestor whose local name starts with Leistung is used; a null position
            // gives false.
            leistungElement = positionElement?
                .Ancestors()
                .FirstOrDefault(a => a.Name.LocalName.StartsWith("Leistung"));

            return leistungElement != null;
        }

        private static Anteil FromXml(XElement element)
        {
            // A missing KostenträgerID becomes 0.
            return new Anteil
            {
                KostenträgerID = (int?)element.Element("KostenträgerID") ?? 0,
                Wert = (string)element.Element("Wert") ?? Standardwert
            };
        }



        /// <summary>
        /// Example: for shares 1, 1 and 2 where the requested IDs match the first two, the result
        /// is 2 of 4, returned unreduced as "2/4". No shares at all give "1", and shares that match
        /// none of the IDs give null.
        /// </summary>
        public static string GetWertFractionForKostenträger(
            List<Anteil> anteile,
            List<int> kostenträgerID)
        {
            if (anteile == null || anteile.Count == 0)
                return Standardwert;

            var wert = TryGetWert(anteile, kostenträgerID);

            if (wert != null)
                return FormatWertAsFraction(anteile, wert);

            return null;
        }


        /// <summary>
        /// The caller has already checked that wert is not null, so reading .Value is safe here.
        /// </summary>
        private static string FormatWertAsFraction(List<Anteil> anteile, decimal? wert)
        {
            var summe = GetSumme(anteile);

            return FormatFraction(wert.Value, summe);
        }

        private static decimal? TryGetWert(List<Anteil> anteile, List<int> kostenträgerID)
        {
            if (anteile == null || anteile.Count == 0)
                return null;

            var anteil = GetAnteilForKostenträger(anteile, kostenträgerID);

            if (anteil == null)
                return null;


            return ParseWert(anteil.Wert);
        }

        /// <summary>
        /// Several matches are merged into one Anteil whose Wert is their sum written in the
        /// invariant culture, so ParseWert reads it back unchanged; its KostenträgerID stays 0.
        /// </summary>
        private static Anteil GetAnteilForKostenträger(
      List<Anteil> anteile,
      List<int> kostenträgerID)
        {
            var gefiltert = anteile
                .Where(anteil => kostenträgerID.Contains(anteil.KostenträgerID));

            var anzahl = gefiltert.Count();

            if (anzahl == 0)
                return null;

            if (anzahl == 1)
                return gefiltert.Single();

            var summe = gefiltert.Sum(a => ParseWert(a.Wert));

            return new Anteil
            {
                Wert = summe.ToString(CultureInfo.InvariantCulture)
            };
        }

        private static decimal GetSumme(List<Anteil> anteile)
        {
            return anteile.Sum(a => ParseWert(a.Wert));
        }

        /// <summary>
        /// A zero value or a zero sum gives "0", and equal values give "1"; otherwise the pair is
        /// written unreduced, e.g. 3 and 6 give "3/6".
        /// </summary>
        private static string FormatFraction(decimal wert, decimal summe)
        {
            if (wert == 0)
                return "0";

            if (summe == 0)
                return "0";

            if (wert == summe)
                return "1";

            return $"{wert}/{summe}";
        }



        /// <summary>
        /// Parses with the invariant culture; null or unparsable text becomes 0, which callers treat
        /// as no share.
        /// </summary>
        private static decimal ParseWert(string wert)
        {
            if (!decimal.TryParse(wert, NumberStyles.Number, CultureInfo.InvariantCulture, out var result))
                return 0m;

            return result;
        }

    }
}
