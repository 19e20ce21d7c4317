// Stand-in for DevExpress (DevExpress.XtraEditors.FormIconOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

/// <summary>The icon of a form; it is the form's own Icon.</summary>
public class FormIconOptions {
    readonly Form form;
    public FormIconOptions(Form form) { this.form = form; }
    public Icon Icon { get => form.Icon; set { if (value != null) form.Icon = value; } }
    public Image Image { get; set; }
    public bool ShowIcon { get => form.ShowIcon; set => form.ShowIcon = value; }
}
