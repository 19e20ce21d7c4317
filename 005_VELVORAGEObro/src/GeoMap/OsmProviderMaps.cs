/*
 * Only MapTypes.Default maps to OpenStreetMap, and every other type returns null. Zoom is capped
 * at 18 for any type.
 */
using GMap.NET.MapProviders;

namespace VELVORA.GEObüro.GeoMap
{
    internal class OsmProviderMaps : IGMapProviderMaps
    {
        public GMapProvider GetMap(MapTypes typ)
        {
            switch (typ)
            {
                case MapTypes.Default:
                    return GMapProviders.OpenStreetMap;
            }
            return null;
        }

        public MapTypes DefaultMapType
        {
            get { return MapTypes.Default; }
        }

        public int GetMaxZoom(MapTypes typ)
        {
            return 18;
        }
    }
}
