// Stand-in for GMap.NET's MarkerTooltipMode.
namespace GMap.NET.WindowsForms
{
    public enum MarkerTooltipMode
    {
        OnMouseOver,
        Never,
        Always,
    }
}
