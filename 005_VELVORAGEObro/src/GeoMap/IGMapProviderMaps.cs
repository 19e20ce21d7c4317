/*
 * Maps a MapTypes value to a GMap.NET provider and its maximum zoom, and names a default type.
 */
using GMap.NET.MapProviders;

namespace VELVORA.GEObüro.GeoMap
{
    public interface IGMapProviderMaps
    {
        MapTypes DefaultMapType { get; }
        int GetMaxZoom(MapTypes typ);
        GMapProvider GetMap(MapTypes typ);
    }
}
