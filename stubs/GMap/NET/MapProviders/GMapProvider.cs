// Stand-in for GMap.NET's GMapProvider, a source of map tiles: here a name and an id only, it loads no tiles.
using System.Net;

namespace GMap.NET.MapProviders
{
    public abstract class GMapProvider
    {
        public static IWebProxy WebProxy { get; set; }

        public static int TimeoutMs { get; set; } = 5 * 1000;

        public static LanguageType Language { get; set; } = LanguageType.English;

        public static string UserAgent { get; set; } = "GMap.NET";

        protected GMapProvider(string name, int dbId)
        {
            Name = name;
            DbId = dbId;
        }

        public string Name { get; }

        /// <summary>The id under which the tile cache files the provider's tiles.</summary>
        public int DbId { get; }

        public override string ToString() => Name;
    }
}
