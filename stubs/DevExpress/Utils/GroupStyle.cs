// Stand-in for DevExpress (DevExpress.Utils.GroupStyle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

/// <summary>How a group's frame looks; the stand-in draws all alike.</summary>
public enum GroupStyle {
    Default, Light, Inherited, Title, Card
}
