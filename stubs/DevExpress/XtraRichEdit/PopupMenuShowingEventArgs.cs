// Stand-in for DevExpress (DevExpress.XtraRichEdit.PopupMenuShowingEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils.Menu;

namespace DevExpress.XtraRichEdit;

public class PopupMenuShowingEventArgs : CancelEventArgs {
    public PopupMenuShowingEventArgs(DXPopupMenu menu) { Menu = menu; }
    public DXPopupMenu Menu { get; set; }
}
