// Stand-in for GMap.NET's GoogleMapProvider, which also geocodes over the Google server. That server cannot be
// reached here: no point is found.
namespace GMap.NET.MapProviders
{
    public class GoogleMapProvider : GoogleMapProviderBase
    {
        public static readonly GoogleMapProvider Instance = new GoogleMapProvider();

        private GoogleMapProvider() : base("GoogleMap", 1)
        {
        }

        public PointLatLng? GetPoint(string keywords, out GeoCoderStatusCode status)
        {
            status = GeoCoderStatusCode.UNKNOWN_ERROR;
            return null;
        }
    }
}
