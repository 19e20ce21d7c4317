// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid;

public class PopupMenuShowingEventArgs : EventArgs {
    public PopupMenuShowingEventArgs(GridMenuType menuType, GridViewMenu menu, GridHitInfo hitInfo) { MenuType = menuType; Menu = menu; HitInfo = hitInfo; }
    public GridMenuType MenuType { get; }
    public GridViewMenu Menu { get; set; }
    public GridHitInfo HitInfo { get; }
    public bool Allow { get; set; } = true;
    /// <summary>Where the menu was asked for, in the grid's coordinates.</summary>
    public Point Point => HitInfo?.HitPoint ?? Point.Empty;
}
