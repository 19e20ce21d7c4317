/*
 * Adds a check item labelled "Text" to the group interval submenu of a grid column's header menu.
 * Clicking it switches that column to grouping by display text. The item is created anew each time
 * a column menu is shown, so its check mark reflects the column's group interval at that moment.
 */
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid;
using System.Diagnostics.CodeAnalysis;

namespace VELVORA.Core.Forms.XtraGrid
{
    internal class GridViewGroupIntervalContextMenu
    {
        [ExcludeFromCodeCoverage]
        public void Subscribe(GridView view)
        {
            view.PopupMenuShowing -= View_PopupMenuShowing;
            view.PopupMenuShowing += View_PopupMenuShowing;
        }

        [ExcludeFromCodeCoverage]
        private void View_PopupMenuShowing(object sender, PopupMenuShowingEventArgs e)
        {
            // Only column header menus are handled. Any other menu type, a menu that is not a
            // GridViewColumnMenu, or one without a group interval submenu is left unchanged.
            if (e.MenuType != GridMenuType.Column)
            {
                return;
            }
            
            GridViewColumnMenu columnMenu = e.Menu as GridViewColumnMenu;
            if (columnMenu == null)
            {
                return;
            }

            DXSubMenuItem subMenuItem = columnMenu.Find(GridStringId.MenuColumnGroupInterval) as DXSubMenuItem;
            if (subMenuItem == null)
            {
                return;
            }

            DXMenuCheckItem checkItem = CreateCheckItem("Text", columnMenu.Column);
            subMenuItem.Items.Add(checkItem);
        }

        private DXMenuCheckItem CreateCheckItem(string caption, GridColumn column)
        {
            DXMenuCheckItem checkItem = new DXMenuCheckItem(caption);
            // The lambda captures the column, so the click sets the interval of the column the
            // menu was opened for.
            checkItem.Click += (_, __) => column.GroupInterval = ColumnGroupInterval.DisplayText;
            checkItem.Checked = (column.GroupInterval == ColumnGroupInterval.DisplayText);
            return checkItem;
        }
    }
}
