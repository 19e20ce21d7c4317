// Stand-in for DevExpress (DevExpress.XtraGrid.Menu.GridViewMenu): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Menu;

public class GridViewMenu : DXPopupMenu {
    public GridViewMenu(GridView view) { View = view; }
    public GridView View { get; }
    public DXMenuItem Find(GridStringId id) { var caption = GridLocalizer.Active.GetLocalizedString(id); return Items.FirstOrDefault(i => i.Caption == caption); }
}
