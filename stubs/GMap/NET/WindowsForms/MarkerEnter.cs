// Stand-in for GMap.NET's MarkerEnter event handler.
namespace GMap.NET.WindowsForms
{
    public delegate void MarkerEnter(GMapMarker item);
}
