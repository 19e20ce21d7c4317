// Stand-in for DevExpress (DevExpress.XtraBars.Customization.Helpers.DesignTimeManager): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Customization.Helpers;

public class DesignTimeManager {
    public DesignTimeManager(BarManager manager) { DesignManager = manager; }
    public BarManager DesignManager { get; }
    PopupMenu DesignMenu { get; set; }
    public class ItemDesignMenu : PopupMenu {
        public ItemDesignMenu(BarManager manager, BarManager designManager, BarItemLink link) : base(manager) { }
    }
}
