// Stand-in for DevExpress (DevExpress.Utils.Menu.DXMenuItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils.Menu;

public class DXMenuItem : Component {
    public DXMenuItem() { }
    public DXMenuItem(string caption) { Caption = caption; }
    public DXMenuItem(string caption, EventHandler click) : this(caption) { if (click != null) Click += click; }
    public DXMenuItem(string caption, EventHandler click, Image image) : this(caption, click) { Image = image; }
    public string Caption { get; set; }
    public bool BeginGroup { get; set; }
    public bool Enabled { get; set; } = true;
    public bool Visible { get; set; } = true;
    public object Tag { get; set; }
    public Image Image { get; set; }
    public event EventHandler Click;
    /// <summary>Run after Click when the item is chosen, if it can run.</summary>
    public System.Windows.Input.ICommand Command { get; set; }
    public object CommandParameter { get; set; }
    /// <summary>Turns the item into a Windows Forms menu item that raises Click and runs Command.</summary>
    internal virtual ToolStripItem ToToolStripItem() { var item = new ToolStripMenuItem(Caption, Image, (s, e) => { Click?.Invoke(this, e); if (Command?.CanExecute(CommandParameter) == true) Command.Execute(CommandParameter); }) { Enabled = Enabled, Visible = Visible }; return item; }
}
