// Stand-in for GMap.NET's Bing map providers (map, satellite, hybrid); they load no tiles.
namespace GMap.NET.MapProviders
{
    public class BingMapProviderBase : GMapProvider
    {
        public BingMapProviderBase(string name, int dbId) : base(name, dbId)
        {
        }

        public string ClientKey { get; set; }
    }
}
