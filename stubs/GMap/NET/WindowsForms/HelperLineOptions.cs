// Stand-in for GMap.NET's HelperLineOptions.
namespace GMap.NET.WindowsForms
{
    public enum HelperLineOptions
    {
        DontShowHelperLines,
        ShowAlways,
        ShowOnModifierKey,
    }
}
