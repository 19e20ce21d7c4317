// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.Events.PopupMenuShowingEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils.Menu;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid.Events;

public class PopupMenuShowingEventArgs : EventArgs {
    public PopupMenuShowingEventArgs(BaseRow row, DXPopupMenu menu) { Row = row; Menu = menu; }
    public BaseRow Row { get; }
    public DXPopupMenu Menu { get; }
    public bool Allow { get; set; } = true;
}
