// Stand-in for GMap.NET's MouseWheelZoomType.
namespace GMap.NET
{
    public enum MouseWheelZoomType
    {
        MousePositionAndCenter,
        MousePositionWithoutCenter,
        ViewCenter,
    }
}
