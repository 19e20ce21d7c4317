/*
 * Map display styles. Default is 0, so an unset MapTypes value is Default.
 */
namespace VELVORA.GEObüro.GeoMap
{
    public enum MapTypes
    {
        Default,
        Satellit,
        Hybrid,
        Terrain
    }
}
