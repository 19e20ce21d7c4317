// Stand-in for DevExpress (DevExpress.XtraEditors.SimpleButton): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class SimpleButton : BaseButton {
    int imageIndex = -1;
    object imageList;
    public new virtual int ImageIndex { get => imageIndex; set { imageIndex = value; base.ImageIndex = value; } }
    public new object ImageList { get => imageList; set { imageList = value; base.ImageList = value as ImageList; } }
    public ImageLocation ImageLocation { get; set; }
    public SimpleButton() { ImageOptions = new SimpleButtonImageOptions(this); }
    public SimpleButtonImageOptions ImageOptions { get; }
    public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
    /// <summary>False keeps the button from taking the focus when clicked or tabbed to.</summary>
    public bool AllowFocus { get => GetStyle(ControlStyles.Selectable); set => SetStyle(ControlStyles.Selectable, value); }
    public DevExpress.Utils.DefaultBoolean ShowFocusRectangle { get; set; }
    public DevExpress.XtraEditors.Controls.PaintStyles PaintStyle { get; set; }
    /// <summary>The text of the button's tool tip.</summary>
    public string ToolTip { get => toolTip; set { toolTip = value; (tip ??= new ToolTip()).SetToolTip(this, value); } }
    string toolTip;
    ToolTip tip;
    public DevExpress.Utils.ToolTipAnchor ToolTipAnchor { get; set; }
    public bool AutoWidthInLayoutControl { get; set; }
    /// <summary>A click executes the command; the button is enabled while the command can execute.</summary>
    public System.Windows.Input.ICommand Command { get => command; set { if (command != null) command.CanExecuteChanged -= CommandCanExecuteChanged; command = value; if (value != null) { value.CanExecuteChanged += CommandCanExecuteChanged; Enabled = value.CanExecute(null); } } }
    System.Windows.Input.ICommand command;
    void CommandCanExecuteChanged(object sender, EventArgs e) => Enabled = command?.CanExecute(null) ?? true;
    protected override void OnClick(EventArgs e) { base.OnClick(e); if (command != null && command.CanExecute(null)) command.Execute(null); }
}
