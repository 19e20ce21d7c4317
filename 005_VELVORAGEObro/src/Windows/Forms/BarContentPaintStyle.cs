/*
 * Paint-style rule for any bar item, whatever its type: CaptionGlyph when visible is true,
 * Standard otherwise.
 */
namespace VELVORA.GEObüro.Windows.Forms
{
    using DevExpress.XtraBars;

    internal class BarContentPaintStyle : IBarItemPaintStyle
    {
        public BarItemPaintStyle? GetPaintStyle(BarItem barItem, bool visible)
        {
            return new BarItemPaintStyle?(visible ? BarItemPaintStyle.CaptionGlyph : BarItemPaintStyle.Standard);
        }
    }
}
