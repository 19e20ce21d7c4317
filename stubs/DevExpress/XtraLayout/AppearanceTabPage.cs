// Stand-in for DevExpress (DevExpress.XtraLayout.AppearanceTabPage): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraLayout;

public class AppearanceTabPage {
    public AppearanceObject HeaderActive { get; } = new AppearanceObject();
    public AppearanceObject Header { get; } = new AppearanceObject();
}
