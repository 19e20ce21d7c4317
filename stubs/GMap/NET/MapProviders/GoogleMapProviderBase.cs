// Stand-in for GMap.NET's Google map providers (map, satellite, hybrid, terrain); they load no tiles.
namespace GMap.NET.MapProviders
{
    public class GoogleMapProviderBase : GMapProvider
    {
        public GoogleMapProviderBase(string name, int dbId) : base(name, dbId)
        {
        }

        public string ApiKey { get; set; }
    }
}
