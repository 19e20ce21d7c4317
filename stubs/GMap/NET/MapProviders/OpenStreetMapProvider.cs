// Stand-in for GMap.NET's OpenStreetMap provider; it loads no tiles.
namespace GMap.NET.MapProviders
{
    public class OpenStreetMapProvider : GMapProvider
    {
        public static readonly OpenStreetMapProvider Instance = new OpenStreetMapProvider();

        private OpenStreetMapProvider() : base("OpenStreetMap", 8)
        {
        }
    }
}
