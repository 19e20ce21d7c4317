// Stand-in for DevExpress (DevExpress.XtraLayout.LayoutAppearanceCollection): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraLayout;

public class LayoutAppearanceCollection {
    public AppearanceObject DisabledLayoutGroupCaption { get; } = new AppearanceObject();
    public AppearanceObject DisabledLayoutItem { get; } = new AppearanceObject();
}
