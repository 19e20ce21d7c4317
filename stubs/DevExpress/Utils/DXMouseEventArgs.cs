// Stand-in for DevExpress (DevExpress.Utils.DXMouseEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public class DXMouseEventArgs : MouseEventArgs {
    public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) { }
    public bool Handled { get; set; }
    public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e) => e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
}
