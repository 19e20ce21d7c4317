// Stand-in for GMap.NET's MarkerLeave event handler.
namespace GMap.NET.WindowsForms
{
    public delegate void MarkerLeave(GMapMarker item);
}
