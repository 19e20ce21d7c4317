// Stand-in for DevExpress (DevExpress.Utils.Svg.SvgImage): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Svg;

/// <summary>A vector image; the stand-in draws none.</summary>
[Serializable]
public class SvgImage {
}
