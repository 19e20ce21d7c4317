/*
 * Maps the four MapTypes values to Google providers, with Default as the default type and zoom
 * level 22 for every type.
 */
using GMap.NET.MapProviders;

namespace VELVORA.GEObüro.GeoMap
{
    internal class GoogleProviderMaps : IGMapProviderMaps
    {
        public GMapProvider GetMap(MapTypes typ)
        {
            switch (typ)
            {
                case MapTypes.Default:
                    return GMapProviders.GoogleMap;
                case MapTypes.Satellit:
                    return GMapProviders.GoogleSatelliteMap;
                case MapTypes.Hybrid:
                    return GMapProviders.GoogleHybridMap;
                case MapTypes.Terrain:
                    return GMapProviders.GoogleTerrainMap;
            }
            // Any MapTypes value not listed above gives null.
            return null;
        }

        public MapTypes DefaultMapType
        {
            get { return MapTypes.Default; }
        }

        public int GetMaxZoom(MapTypes typ)
        {
            // This is the same for every typ, because the parameter is not read.
            return 22;
        }
    }
}
