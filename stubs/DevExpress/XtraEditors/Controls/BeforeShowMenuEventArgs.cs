// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.BeforeShowMenuEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils.Menu;

namespace DevExpress.XtraEditors.Controls;

public class BeforeShowMenuEventArgs : EventArgs {
    public BeforeShowMenuEventArgs(DXPopupMenu menu) { Menu = menu; }
    public DXPopupMenu Menu { get; }
}
