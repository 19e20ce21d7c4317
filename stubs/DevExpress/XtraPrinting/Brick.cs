// Stand-in for DevExpress (DevExpress.XtraPrinting.Brick): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPrinting;

/// <summary>An element of a printed page.</summary>
public abstract class Brick {
}
