// Stand-in for DevExpress (DevExpress.XtraBars.BarItemAppearances): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraBars;

public class BarItemAppearances {
    public AppearanceObject Normal { get; } = new AppearanceObject();
    public AppearanceObject Hovered { get; } = new AppearanceObject();
    public AppearanceObject Pressed { get; } = new AppearanceObject();
    public AppearanceObject Disabled { get; } = new AppearanceObject();
    public void SetFont(Font font) { Normal.Font = font; Hovered.Font = font; Pressed.Font = font; Disabled.Font = font; }
}
