// Stand-in for DevExpress (DevExpress.Utils.Menu.IDXMenuManager): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Menu;

public interface IDXMenuManager {
}
