// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.CustomDrawEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGrid.Views.Base;

public class CustomDrawEventArgs : EventArgs {
    public CustomDrawEventArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance) { Cache = cache; Bounds = bounds; Appearance = appearance; }
    public GraphicsCache Cache { get; }
    public Graphics Graphics => Cache.Graphics;
    public Rectangle Bounds { get; }
    public AppearanceObject Appearance { get; }
    public bool Handled { get; set; }
}
