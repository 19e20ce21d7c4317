// Stand-in for DevExpress (DevExpress.XtraEditors.ListBoxDrawItemEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

/// <summary>Raised to draw an item of a list box.</summary>
public class ListBoxDrawItemEventArgs : EventArgs {
    public ListBoxDrawItemEventArgs(int index, object item, Rectangle bounds, Graphics graphics) { Index = index; Item = item; Bounds = bounds; Graphics = graphics; }
    public int Index { get; }
    public object Item { get; }
    public Rectangle Bounds { get; }
    public Graphics Graphics { get; }
    public bool Handled { get; set; }
}
