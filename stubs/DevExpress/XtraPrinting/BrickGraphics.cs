// Stand-in for DevExpress (DevExpress.XtraPrinting.BrickGraphics): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPrinting;

/// <summary>Collects the bricks of a page and where they stand, in page pixels.</summary>
public class BrickGraphics {
    internal List<(Brick brick, RectangleF rect)> Bricks { get; } = new List<(Brick, RectangleF)>();
    public Brick DrawBrick(Brick brick, RectangleF rect) { Bricks.Add((brick, rect)); return brick; }
}
