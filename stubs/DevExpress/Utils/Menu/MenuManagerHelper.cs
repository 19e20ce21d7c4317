// Stand-in for DevExpress (DevExpress.Utils.Menu.MenuManagerHelper): plain Windows Forms, no look and feel of its own.
using DevExpress.LookAndFeel;

namespace DevExpress.Utils.Menu;

public static class MenuManagerHelper {
    public static void ShowMenu(DXPopupMenu menu, UserLookAndFeel lookAndFeel, IDXMenuManager manager, Control control, Point position) => menu.ShowPopup(control, position);
}
