// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PopupMenuShowingEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils.Menu;

namespace DevExpress.XtraPivotGrid;

public class PopupMenuShowingEventArgs : CancelEventArgs {
    public PopupMenuShowingEventArgs(DXPopupMenu menu, PivotGridHitInfo hitInfo) { Menu = menu; HitInfo = hitInfo; }
    public DXPopupMenu Menu { get; }
    public PivotGridHitInfo HitInfo { get; }
}
