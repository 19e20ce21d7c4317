// Stand-in for DevExpress (DevExpress.Utils.ContextItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

/// <summary>A button or other element shown on a tile or row; the stand-in keeps its settings.</summary>
public abstract class ContextItem {
    public string Name { get; set; }
    public Guid Id { get; set; }
    public object Tag { get; set; }
    public string ToolTip { get; set; }
    public bool Visible { get; set; } = true;
    public Padding Padding { get; set; }
    public ContextAnimationType AnimationType { get; set; }
    public ContextItemAlignmentOptions AlignmentOptions { get; } = new ContextItemAlignmentOptions();
    public ContextItemImageOptionsCollection ImageOptionsCollection { get; } = new ContextItemImageOptionsCollection();
    public AppearanceObject AppearanceNormal { get; } = new AppearanceObject();
    /// <summary>Hidden hides the item; Visible and Auto show it.</summary>
    public ContextItemVisibility Visibility { get => Visible ? ContextItemVisibility.Visible : ContextItemVisibility.Hidden; set => Visible = value != ContextItemVisibility.Hidden; }
}
