/*
 * Turns one XML element of a long structure into an item that keeps its source DataRow, and maps
 * the structure's kind to the portal's category index. FromXml relies on GetArt for the kind and
 * on Anteil for both share lists, and a caller can pass Art to MapArtToKategorie.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Xml.Linq;

namespace VELVORA.AuftragsexportSN.Model.PortalSn
{
    public class LanggestreckteAnlage : IBaseItem
    {
        public LanggestreckteAnlageArt Art { get; set; }
        public decimal StreckenLaenge { get; set; }
        public double FlurstuecksDichte { get; set; }
        public bool InnerhalbGeschlossenerOrtschaften { get; set; }
        public bool VierOderMehrVerkehrswege { get; set; }
        public string Text { get; set; }
        public List<Anteil> Anteile { get; set; } = new List<Anteil>();
        public List<Anteil> HauptleistungAnteile { get; set; } = new List<Anteil>();
        public DataRow Row { get; set; }

        /// <summary>
        /// A number or flag missing from the element becomes 0 or false, and a missing Text stays
        /// null. An element that is present but whose text is not a valid number or boolean makes
        /// the explicit XElement cast throw a FormatException.
        /// </summary>
        public static LanggestreckteAnlage FromXml(
            XElement element,
            DataRow row)
        {
            return new LanggestreckteAnlage
            {
                Art = GetArt((string)element.Element("Art")),
                StreckenLaenge = (decimal?)element.Element("Streckenlänge") ?? 0,
                FlurstuecksDichte = (double?)element.Element("Flurstücksdichte") ?? 0,
                InnerhalbGeschlossenerOrtschaften = (bool?)element.Element("InnerhalbGeschlossenerOrtschaften") ?? false,
                VierOderMehrVerkehrswege = (bool?)element.Element("VierOderMehrVerkehrswege") ?? false,
                Text = (string)element.Element("Text"),
                Anteile = Anteil.ParseFromAncestor(element),
                HauptleistungAnteile = Anteil.ParseHauptleistungAnteile(element),
                Row = row
            };
        }

        /// <summary>
        /// The index of the portal's category I, II or III: federal and state roads and waterways,
        /// first-order waters and railways are I; district and municipal roads and second-order
        /// waters are II; dams and other roads are III.
        /// </summary>
        public static int MapArtToKategorie(LanggestreckteAnlageArt art)
        {
            switch (art)
            {
                case LanggestreckteAnlageArt.Kreisstrasse:
                case LanggestreckteAnlageArt.Gemeindestrasse:
                case LanggestreckteAnlageArt.GewaesserZweiterOrdnung:
                    return 1;
                case LanggestreckteAnlageArt.Damm:
                case LanggestreckteAnlageArt.SonstigeStrasse:
                    return 2;
                // Every kind not listed above maps to 0, the first category. This includes the
                // default kind that GetArt yields for unknown text.
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Enum.TryParse matches names case-sensitively here, so "Damm" parses but "damm" falls
        /// back to the default kind. A numeric string such as "5" is also accepted as a value.
        /// </summary>
        private static LanggestreckteAnlageArt GetArt(string art)
        {
            // An unknown or missing Art counts as the first kind.
            return Enum.TryParse(art, out LanggestreckteAnlageArt result) ? result : default;
        }
    }
}
