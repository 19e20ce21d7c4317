/*
 * Paint-style rule that applies only to BarSubItem: Caption when visible is true, Standard
 * otherwise. For any other item type it returns null.
 */
namespace VELVORA.GEObüro.Windows.Forms
{
    using DevExpress.XtraBars;

    internal class BarSubItemPaintStyle : IBarItemPaintStyle
    {
        public BarItemPaintStyle? GetPaintStyle(BarItem barItem, bool visible)
        {
            if (barItem is BarSubItem)
            {
                return new BarItemPaintStyle?(visible ? BarItemPaintStyle.Caption : BarItemPaintStyle.Standard);
            }
            return null;
        }
    }
}
