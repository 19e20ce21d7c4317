// Stand-in for DevExpress (DevExpress.XtraBars.Docking2010.Views.Tabbed.TabbedViewPageAppearance): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed;

public class TabbedViewPageAppearance {
    public AppearanceObject Header { get; } = new AppearanceObject();
    public AppearanceObject HeaderActive { get; } = new AppearanceObject();
}
