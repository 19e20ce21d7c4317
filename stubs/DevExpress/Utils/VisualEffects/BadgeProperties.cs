// Stand-in for DevExpress (DevExpress.Utils.VisualEffects.BadgeProperties): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.VisualEffects;

public class BadgeProperties {
    public string Text { get; set; }
    public ContentAlignment Location { get; set; }
}
