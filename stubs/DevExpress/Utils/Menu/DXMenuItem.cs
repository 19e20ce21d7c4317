// Stand-in for DevExpress (DevExpress.Utils.Menu.DXMenuItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Menu;

public class DXMenuItem : Component {
    public DXMenuItem() { }
    public DXMenuItem(string caption) { Caption = caption; }
    public DXMenuItem(string caption, EventHandler click) : this(caption) { if (click != null) Click += click; }
    public string Caption { get; set; }
    public bool BeginGroup { get; set; }
    public bool Enabled { get; set; } = true;
    public bool Visible { get; set; } = true;
    public object Tag { get; set; }
    public Image Image { get; set; }
    public event EventHandler Click;
    /// <summary>Turns the item into a Windows Forms menu item that raises Click.</summary>
    internal virtual ToolStripItem ToToolStripItem() { var item = new ToolStripMenuItem(Caption, Image, (s, e) => Click?.Invoke(this, e)) { Enabled = Enabled, Visible = Visible }; return item; }
}
