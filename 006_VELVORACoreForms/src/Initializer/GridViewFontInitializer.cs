/*
 * Converts a font string into a Font and assigns it to every appearance of the view. Nothing
 * changes if the view is null or the conversion yields null.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.Core.Forms.Initializer;

public class GridViewFontInitializer
{
    public GridViewFontInitializer(GridView view, string gridFont)
    {
        var font = StringExtensions.ConvertToFont(gridFont);
        if (view != null && font != null)
        {
            foreach (AppearanceObject appearance in view.Appearance)
            {
                appearance.Font = font;
            }
        }
    }
}
