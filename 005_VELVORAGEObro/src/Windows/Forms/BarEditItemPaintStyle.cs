/*
 * Paint-style rule that applies only to BarEditItem: Caption when visible is true, Standard
 * otherwise. For any other item type it returns null.
 */
namespace VELVORA.GEObüro.Windows.Forms
{
    using DevExpress.XtraBars;

    internal class BarEditItemPaintStyle : IBarItemPaintStyle
    {
        public BarItemPaintStyle? GetPaintStyle(BarItem barItem, bool visible)
        {
            if (barItem is BarEditItem)
            {
                return new BarItemPaintStyle?(visible ? BarItemPaintStyle.Caption : BarItemPaintStyle.Standard);
            }
            return null;
        }
    }
}
