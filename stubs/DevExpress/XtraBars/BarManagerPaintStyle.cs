// Stand-in for DevExpress (DevExpress.XtraBars.BarManagerPaintStyle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

/// <summary>A named way of drawing bars and dock panels; the stand-in draws with Windows Forms, so only the name is kept.</summary>
public class BarManagerPaintStyle {
    public BarManagerPaintStyle(BarManagerPaintStyleCollection collection) { Collection = collection; }
    public BarManagerPaintStyleCollection Collection { get; }
    public virtual string Name => GetType().Name;
}
