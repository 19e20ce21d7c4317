/*
 * Three selectable map sources, numbered 0 to 2.
 */
namespace VELVORA.GEObüro.GeoMap
{
    public enum AvailableMapsProvider
    {
        Osm,
        Google,
        Bing
    }
}
