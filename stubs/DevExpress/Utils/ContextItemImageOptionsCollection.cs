// Stand-in for DevExpress (DevExpress.Utils.ContextItemImageOptionsCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

/// <summary>The images of a context item in its states.</summary>
public class ContextItemImageOptionsCollection {
    public ContextItemImageOptions ItemNormal { get; } = new ContextItemImageOptions();
    public ContextItemImageOptions ItemHovered { get; } = new ContextItemImageOptions();
}
