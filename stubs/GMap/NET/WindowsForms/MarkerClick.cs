// Stand-in for GMap.NET's MarkerClick event handler.
using System.Windows.Forms;

namespace GMap.NET.WindowsForms
{
    public delegate void MarkerClick(GMapMarker item, MouseEventArgs e);
}
