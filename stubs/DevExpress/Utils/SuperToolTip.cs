// Stand-in for DevExpress (DevExpress.Utils.SuperToolTip): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

/// <summary>A tool tip of several items; serializable, as designer resources hold it.</summary>
[Serializable]
public class SuperToolTip {
    public int MaxWidth { get; set; }
    public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
    /// <summary>The text of the items, one a line.</summary>
    public override string ToString() => string.Join(Environment.NewLine, Items.Select(i => i.Text));
}
