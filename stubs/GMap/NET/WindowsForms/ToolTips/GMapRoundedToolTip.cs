// Stand-in for GMap.NET's GMapRoundedToolTip, a tooltip drawn in a rounded box; nothing is drawn.
namespace GMap.NET.WindowsForms.ToolTips
{
    public class GMapRoundedToolTip : GMapToolTip
    {
        public GMapRoundedToolTip(GMapMarker marker) : base(marker)
        {
        }
    }
}
