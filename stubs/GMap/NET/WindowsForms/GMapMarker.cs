// Stand-in for GMap.NET's GMapMarker: a pin's position and tooltip; nothing is drawn.
namespace GMap.NET.WindowsForms
{
    public abstract class GMapMarker
    {
        protected GMapMarker(PointLatLng position)
        {
            Position = position;
        }

        public PointLatLng Position { get; set; }

        public GMapToolTip ToolTip { get; set; }

        public MarkerTooltipMode ToolTipMode { get; set; } = MarkerTooltipMode.OnMouseOver;

        public string ToolTipText { get; set; }
    }
}
