// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.EditorButton): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls;

public class EditorButton {
    public bool IsLeft { get; set; }
    public int Width { get; set; } = -1;
    public EditorButton() { }
    public EditorButton(ButtonPredefines kind) { Kind = kind; }
    public EditorButton(ButtonPredefines kind, string toolTip) : this(kind) { ToolTip = toolTip; }
    /// <summary>Tells the editor that shows the button that it changed.</summary>
    protected virtual void OnChanged() => Collection?.RaiseChanged();
    public ButtonPredefines Kind { get; set; } = ButtonPredefines.Ellipsis;
    string caption;
    bool visible = true, enabled = true;
    Image image;
    public string Caption { get => caption; set { caption = value; OnChanged(); } }
    public bool Visible { get => visible; set { visible = value; OnChanged(); } }
    public bool Enabled { get => enabled; set { enabled = value; OnChanged(); } }
    public Image Image { get => image; set { image = value; OnChanged(); } }
    public object Tag { get; set; }
    public string ToolTip { get; set; }
    public SuperToolTip SuperTip { get; set; }
    public int Index => Collection?.IndexOf(this) ?? -1;
    internal EditorButtonCollection Collection { get; set; }
    public AppearanceObject Appearance { get; } = new AppearanceObject();
    public EditorButtonImageOptions ImageOptions { get; } = new EditorButtonImageOptions();
    internal void RaiseClick(object sender) => Click?.Invoke(sender, EventArgs.Empty);
    public event EventHandler Click;
    /// <summary>
    /// The shortcut, the four appearance objects and the tooltip anchor are ignored in this stub,
    /// while DevExpress keeps them on the button it builds.
    /// </summary>
    public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, EditorButtonImageOptions imageOptions, KeyShortcut shortcut, AppearanceObject appearance, AppearanceObject appearanceHovered, AppearanceObject appearancePressed, AppearanceObject appearanceDisabled, string toolTip, object tag, SuperToolTip superTip, ToolTipAnchor toolTipAnchor) : this(kind, toolTip) { this.caption = caption; Width = width; this.enabled = enabled; this.visible = visible; IsLeft = isLeft; ImageOptions = imageOptions ?? new EditorButtonImageOptions(); Tag = tag; SuperTip = superTip; }
}
