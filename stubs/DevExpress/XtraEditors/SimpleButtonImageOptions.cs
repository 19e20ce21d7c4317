// Stand-in for DevExpress (DevExpress.XtraEditors.SimpleButtonImageOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

/// <summary>The image of a button, shown by the Windows Forms button.</summary>
public class SimpleButtonImageOptions {
    readonly ButtonBase button;
    internal SimpleButtonImageOptions(ButtonBase button) { this.button = button; }
    public Image Image { get => button.Image; set => button.Image = value; }
}
