// Part of the stand-in for VELVORA.GEOgraf: the kinds of surveying work of a GEOgraf project, as plain data. The parcel
// work derives from Zerlegung, since GEObüro lists every kind in one list of that type.
namespace VELVORA.GEOgraf.Data
{
    public abstract class BaseLeistung
    {
        /// <summary>
        /// The text shown for the work in GEObüro's list.
        /// </summary>
        public string Beschreibung { get; set; }
    }

    public class Zerlegung : BaseLeistung
    {
    }

    public class Gebäudeaufnahme : Zerlegung
    {
    }

    public class Grenzfeststellung : Zerlegung
    {
    }

    public class Umlegung : Zerlegung
    {
    }

    public class LanggestreckteAnlage : Zerlegung
    {
    }
}
