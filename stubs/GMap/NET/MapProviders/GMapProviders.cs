// Stand-in for GMap.NET's GMapProviders, the list of the map sources.
using System.Collections.Generic;

namespace GMap.NET.MapProviders
{
    public static class GMapProviders
    {
        public static readonly GoogleMapProvider GoogleMap = GoogleMapProvider.Instance;
        public static readonly GoogleMapProviderBase GoogleSatelliteMap = new GoogleMapProviderBase("GoogleSatelliteMap", 2);
        public static readonly GoogleMapProviderBase GoogleHybridMap = new GoogleMapProviderBase("GoogleHybridMap", 3);
        public static readonly GoogleMapProviderBase GoogleTerrainMap = new GoogleMapProviderBase("GoogleTerrainMap", 4);
        public static readonly BingMapProviderBase BingMap = new BingMapProviderBase("BingMap", 5);
        public static readonly BingMapProviderBase BingSatelliteMap = new BingMapProviderBase("BingSatelliteMap", 6);
        public static readonly BingMapProviderBase BingHybridMap = new BingMapProviderBase("BingHybridMap", 7);
        public static readonly OpenStreetMapProvider OpenStreetMap = OpenStreetMapProvider.Instance;

        /// <summary>
        /// This stub's list holds only these eight providers, while GMap.NET's list holds every
        /// provider the library defines.
        /// </summary>
        public static readonly List<GMapProvider> List = new List<GMapProvider>
        {
            GoogleMap, GoogleSatelliteMap, GoogleHybridMap, GoogleTerrainMap, BingMap, BingSatelliteMap, BingHybridMap, OpenStreetMap,
        };
    }
}
