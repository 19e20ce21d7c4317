// Stand-in for DevExpress (DevExpress.XtraBars.Controls.CustomBarControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Controls;

/// <summary>The tool strip that shows a bar; each tool strip item knows the link it shows.</summary>
public class CustomBarControl : ToolStrip {
    public CustomBarControl(Bar bar) { Bar = bar; GripStyle = ToolStripGripStyle.Hidden; }
    public Bar Bar { get; }
    /// <summary>The link under a point given in screen coordinates, or null.</summary>
    public BarItemLink GetLinkByPoint(Point screenPoint) => GetItemAt(PointToClient(screenPoint))?.Tag as BarItemLink;
}
