// Stand-in for GMap.NET's GMapToolTip: the text format of a marker's tooltip; nothing is drawn.
using System.Drawing;

namespace GMap.NET.WindowsForms
{
    public class GMapToolTip
    {
        public GMapToolTip(GMapMarker marker)
        {
            Marker = marker;
        }

        public GMapMarker Marker { get; }

        public StringFormat Format { get; } = new StringFormat();
    }
}
