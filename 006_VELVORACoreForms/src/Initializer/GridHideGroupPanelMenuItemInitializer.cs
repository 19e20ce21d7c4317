using DevExpress.Utils.Menu;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Grid;
using static DevExpress.XtraGrid.Localization.GridLocalizer;

namespace VELVORA.Core.Forms.Initializer;

/// <summary>
/// The GridControl component has an option to check whether to show or hide the grouping panel.
/// The menu option allows the user to switch between shown and hiden state.
/// Since the user would not be informed of the panel visibility in any way and since we don't allow the user to change the it,
/// the menu option is of no use and might confuse the user.
/// Unfortunately the GridControl component does not offer to remove the menu option via API.
/// Therefor this initializer hides the menu option using an event.
/// </summary>
public class GridHideGroupPanelMenuItemInitializer
{
    public GridHideGroupPanelMenuItemInitializer(GridView gridView)
    {
        gridView.PopupMenuShowing += (_, e) =>
        {
            if (e.MenuType == GridMenuType.Column)
            {
                foreach (DXMenuItem menuItem in ((DXSubMenuItem)e.Menu).Items)
                {
                    // The entry is matched by its localized caption, so it is found in any UI
                    // language.
                    if (menuItem.Caption == Active.GetLocalizedString(GridStringId.MenuColumnGroupBox))
                    {
                        menuItem.Visible = false;
                        // When no column is under the cursor, the separator above the item at
                        // index 1 is removed as well. The loop stops after the first match either
                        // way.
                        if (e.HitInfo.Column is null)
                        {
                            ((DXSubMenuItem)e.Menu).Items[1].BeginGroup = false;
                            return;
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }
        };
    }
}
