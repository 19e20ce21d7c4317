// Stand-in for GMap.NET's GMarkerGoogle: a pin with its picture (a plain filled dot in place of the library's pin
// images); nothing is drawn on a map.
using System.Drawing;

namespace GMap.NET.WindowsForms.Markers
{
    public class GMarkerGoogle : GMapMarker
    {
        public GMarkerGoogle(PointLatLng position, GMarkerGoogleType type) : base(position)
        {
            Type = type;
            Bitmap = new Bitmap(16, 16);
            using (var graphics = Graphics.FromImage(Bitmap))
                graphics.FillEllipse(Brushes.Blue, 2, 2, 12, 12);
        }

        public GMarkerGoogleType Type { get; }

        public Bitmap Bitmap { get; set; }
    }
}
