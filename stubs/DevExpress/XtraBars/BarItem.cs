// Stand-in for DevExpress (DevExpress.XtraBars.BarItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class BarItem : Component {
    public BarItem() { }
    public BarItem(BarManager manager) { Manager = manager; manager?.Items.Add(this); }
    public BarItem(BarManager manager, string caption) : this(manager) { Caption = caption; }
    public BarManager Manager { get; set; }
    /// <summary>Brackets several changes to the item; the stand-in shows each change at once.</summary>
    public void BeginUpdate() { }
    public void EndUpdate() { }
    public int Id { get; set; }
    public string Name { get; set; }
    public string Caption { get; set; }
    /// <summary>
    /// Changing Enabled, Caption or Image after a bar is shown leaves its tool strip item as it was
    /// in this stub until the bar is shown again; DevExpress updates the links at once.
    /// </summary>
    public bool Enabled { get; set; } = true;
    public BarItemVisibility Visibility { get; set; }
    public object Tag { get; set; }
    public int ImageIndex { get; set; } = -1;
    public int LargeImageIndex { get; set; } = -1;
    public Image Image { get; set; }
    public Image Glyph { get => Image; set => Image = value; }
    public Image LargeGlyph { get; set; }
    public string Description { get; set; }
    public string Hint { get; set; }
    public BarItemPaintStyle PaintStyle { get; set; }
    public BarItemContentAlignment ContentHorizontalAlignment { get; set; }
    public DevExpress.Utils.SuperToolTip SuperTip { get; set; }
    public BarShortcut ItemShortcut { get; set; }
    public BarManagerCategory Category { get; set; } = BarManagerCategory.DefaultCategory;
    public Guid CategoryGuid { get; set; }
    public bool CausesValidation { get; set; }
    public BarItemImageOptions ImageOptions => imageOptions ??= new BarItemImageOptions(this);
    BarItemImageOptions imageOptions;
    /// <summary>The command that a click executes; its CanExecute enables the item.</summary>
    public System.Windows.Input.ICommand Command {
        get => command;
        set {
            if (command != null) command.CanExecuteChanged -= OnCanExecuteChanged;
            command = value;
            if (command != null) { command.CanExecuteChanged += OnCanExecuteChanged; OnCanExecuteChanged(this, EventArgs.Empty); }
        }
    }
    System.Windows.Input.ICommand command;
    public object CommandParameter { get; set; }
    void OnCanExecuteChanged(object sender, EventArgs e) => Enabled = command.CanExecute(CommandParameter);
    public Font Font => ItemAppearance.Normal.Font;
    public BarItemAppearances ItemAppearance { get; } = new BarItemAppearances();
    public List<BarItemLink> Links { get; } = new List<BarItemLink>();
    /// <summary>The links of the item that are shown.</summary>
    public List<BarItemLink> GetVisibleLinks() => Links.Where(l => l.Visible).ToList();
    /// <summary>A tool strip item that raises ItemClick.</summary>
    internal virtual ToolStripItem CreateToolStripItem() => new ToolStripButton(Caption, Image, (s, e) => PerformClick()) { Enabled = Enabled, Visible = Visibility != BarItemVisibility.Never };
    internal virtual BarItemLink CreateLink() => new BarItemLink(this);
    public void PerformClick() => OnClick(Links.FirstOrDefault());
    protected virtual void OnClick(BarItemLink link) {
        // ItemPress is raised right before ItemClick on the same click here; in DevExpress it is
        // raised when the item is pressed.
        ItemPress?.Invoke(this, new ItemClickEventArgs(this, link));
        ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
        Manager?.RaiseItemClick(this, link);
        if (command != null && command.CanExecute(CommandParameter)) command.Execute(CommandParameter);
    }
    public event ItemClickEventHandler ItemClick;
    public event ItemClickEventHandler ItemPress;
}
