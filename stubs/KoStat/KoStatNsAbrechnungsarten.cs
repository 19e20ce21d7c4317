// Stands in for the KoStat library of Lower Saxony (KoStatNs.Abrechnungsarten): the kinds of survey that a KoStat
// record describes.
using System.Collections.Generic;
using KoStat.Data;

namespace KoStatNs.Abrechnungsarten
{
    public abstract class AbrechungsartBase : AbrechnungsartBaseDefault
    {
    }

    /// <summary>
    /// A building of a site plan.
    /// </summary>
    public class Gebäudedaten
    {
    }

    /// <summary>
    /// A surveyed building.
    /// </summary>
    public class Gebäudedaten2
    {
    }

    public class Zerlegung : AbrechungsartBase
    {
        public int neu_gebildete_Flurstücke { get; set; }
        public Art_Kataster Katasternachweis_liegt_vor_in { get; set; }
    }

    public class Sonderung : AbrechungsartBase
    {
        public int neu_gebildete_Flurstücke { get; set; }
    }

    public class Langgestreckte_Anlage : AbrechungsartBase
    {
        public int neu_gebildete_Flurstücke { get; set; }
        public Art_Kataster Katasternachweis_liegt_vor_in { get; set; }
    }

    public class Lageplan : AbrechungsartBase
    {
        public List<Gebäudedaten> Gebäudeliste { get; set; } = new List<Gebäudedaten>();
    }

    public class Grenzfeststellung : AbrechungsartBase
    {
        public Art_Kataster Katasternachweis_liegt_vor_in { get; set; }
        public int Grenzpunkte { get; set; }
    }

    public class Grenzauskunft : AbrechungsartBase
    {
        /// <summary>
        /// Hours spent beyond those billed.
        /// </summary>
        public Zeitaufwand StundenAbgerechnet { get; set; } = new Zeitaufwand();
    }

    public class Gebäudevermessung : AbrechungsartBase
    {
        public List<Gebäudedaten2> Gebäudeliste { get; set; } = new List<Gebäudedaten2>();
    }
}
