// Stand-in for DevExpress (DevExpress.Utils.Menu.IDXMenuSupport): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Menu;

public interface IDXMenuSupport {
    DXPopupMenu Menu { get; }
}
