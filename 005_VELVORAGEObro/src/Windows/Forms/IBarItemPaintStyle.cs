/*
 * Returns an optional DevExpress paint style for a bar item, given whether the item is visible.
 */
using DevExpress.XtraBars;

namespace VELVORA.GEObüro.Windows.Forms
{
    public interface IBarItemPaintStyle
    {
        BarItemPaintStyle? GetPaintStyle(BarItem barItem, bool visible);
    }
}
