// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.Views.PopupMenuShowingEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils.Menu;

namespace DevExpress.XtraBars.Docking2010.Views;

public class PopupMenuShowingEventArgs : CancelEventArgs {
    public PopupMenuShowingEventArgs(DXPopupMenu menu, BaseDocument document) { Menu = menu; Document = document; }
    public DXPopupMenu Menu { get; }
    public BaseDocument Document { get; }
}
