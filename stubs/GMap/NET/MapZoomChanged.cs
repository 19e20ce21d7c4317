// Stand-in for GMap.NET's MapZoomChanged event handler.
namespace GMap.NET
{
    public delegate void MapZoomChanged();
}
