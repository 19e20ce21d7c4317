// Stand-in for DevExpress (DevExpress.Utils.Extensions.ColorExtensions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Extensions;

public static class ColorExtensions {
    /// <summary>Black or white, whichever reads better on the color.</summary>
    public static Color GetReadableColor(this Color backColor) => backColor.R * 0.299 + backColor.G * 0.587 + backColor.B * 0.114 > 150 ? Color.Black : Color.White;
}
