// Stand-in for GMap.NET's ScaleModes.
namespace GMap.NET.WindowsForms
{
    public enum ScaleModes
    {
        Integer,
        Fractional,
    }
}
