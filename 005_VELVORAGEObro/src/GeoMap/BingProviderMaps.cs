/*
 * Maps the application's map types to the GMap.NET Bing providers: Default to the road map,
 * Satellit to satellite, Hybrid to hybrid, and any other value to null.
 */
using GMap.NET.MapProviders;

namespace VELVORA.GEObüro.GeoMap
{
    internal class BingProviderMaps : IGMapProviderMaps
    {
        public GMapProvider GetMap(MapTypes typ)
        {
            switch (typ)
            {
                case MapTypes.Default:
                    return GMapProviders.BingMap;
                case MapTypes.Satellit:
                    return GMapProviders.BingSatelliteMap;
                case MapTypes.Hybrid:
                    return GMapProviders.BingHybridMap;
                default:
                    return null;
            }
        }
        public MapTypes DefaultMapType { get { return MapTypes.Default; } }

        public int GetMaxZoom(MapTypes typ)
        {
            // The limit is 22 for every map type; the argument is not consulted.
            return 22;
        }
    }
}
