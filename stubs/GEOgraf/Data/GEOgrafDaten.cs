// Part of the stand-in for VELVORA.GEOgraf: the surveying work of a GEOgraf project, as read from its export
// (VELVORA.GEOgraf.IO.GEOgrafXmlReader, which needs GEOgraf), as plain data.
namespace VELVORA.GEOgraf.Data
{
    public class GEOgrafDaten
    {
        /// <summary>
        /// Short name of the fee schedule (the billing module) that the project is billed by.
        /// </summary>
        public string KOBundesland { get; set; }

        public Zerlegung[] Zerlegungen { get; set; }

        public Gebäudeaufnahme[] Gebaeudeaufnahmen { get; set; }

        public Grenzfeststellung[] Grenzfeststellungen { get; set; }

        public Umlegung[] Umlegungen { get; set; }

        public LanggestreckteAnlage[] LanggestreckteAnlagen { get; set; }
    }
}
