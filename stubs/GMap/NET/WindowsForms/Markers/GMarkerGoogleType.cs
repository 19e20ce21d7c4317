// Stand-in for GMap.NET's GMarkerGoogleType, the pin pictures.
namespace GMap.NET.WindowsForms.Markers
{
    public enum GMarkerGoogleType
    {
        none,
        blue_dot,
        red_dot,
        green_dot,
    }
}
