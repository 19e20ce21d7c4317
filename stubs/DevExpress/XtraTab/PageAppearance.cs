// Stand-in for DevExpress (DevExpress.XtraTab.PageAppearance): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraTab;

public class PageAppearance {
    public AppearanceObject Header { get; } = new AppearanceObject();
    public AppearanceObject HeaderActive { get; } = new AppearanceObject();
    public AppearanceObject PageClient { get; } = new AppearanceObject();
}
