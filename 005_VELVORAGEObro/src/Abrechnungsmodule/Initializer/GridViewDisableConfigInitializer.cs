/*
 * Locks a grid view's layout. Users cannot group, sort, filter, move or quick-hide columns, the
 * group panel is hidden, and every grid popup menu is suppressed.
 */
using DevExpress.XtraGrid.Views.Grid;

namespace VELVORA.GEObüro.Abrechnungsmodule.Initializer;

public class GridViewDisableConfigInitializer
{
    public GridViewDisableConfigInitializer(GridView gridview)
    {
        gridview.OptionsCustomization.AllowGroup = false;
        gridview.OptionsCustomization.AllowSort = false;
        gridview.OptionsCustomization.AllowFilter = false;
        gridview.OptionsCustomization.AllowColumnMoving = false;
        gridview.OptionsCustomization.AllowQuickHideColumns = false;
        gridview.OptionsView.ShowGroupPanel = false;
        gridview.PopupMenuShowing += (sender, e) => e.Allow = false;
    }
}
