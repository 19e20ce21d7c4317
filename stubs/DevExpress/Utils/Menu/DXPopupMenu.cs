// Stand-in for DevExpress (DevExpress.Utils.Menu.DXPopupMenu): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors;

namespace DevExpress.Utils.Menu;

public class DXPopupMenu : DXSubMenuItem, IDXDropDownControl {
    public void Show(IDXMenuManager manager, Control control, Point pos) => ShowPopup(control, pos);
    public DXPopupMenu() { }
    public void ShowPopup(Control control, Point position) { var strip = new ContextMenuStrip(); strip.Items.AddRange(Items.ToToolStripItems()); strip.Show(control, position); }
}
