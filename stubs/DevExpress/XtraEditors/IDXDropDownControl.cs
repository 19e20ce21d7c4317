// Stand-in for DevExpress (DevExpress.XtraEditors.IDXDropDownControl): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils.Menu;

namespace DevExpress.XtraEditors;

public interface IDXDropDownControl {
    void Show(IDXMenuManager manager, Control control, Point pos);
}
