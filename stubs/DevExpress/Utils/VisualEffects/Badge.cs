// Stand-in for DevExpress (DevExpress.Utils.VisualEffects.Badge): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.VisualEffects;

/// <summary>A small text, such as a count, attached to an element; it keeps its text and visibility.</summary>
public class Badge : AdornerElement {
    public BadgeProperties Properties { get; } = new BadgeProperties();
}
