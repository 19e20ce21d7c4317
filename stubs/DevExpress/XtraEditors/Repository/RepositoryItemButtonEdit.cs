// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemButtonEdit : RepositoryItemTextEdit {
    public RepositoryItemButtonEdit() { Buttons.Changed += (s, e) => OnChanged(); }
    /// <summary>
    /// The button list starts empty in this stub, unlike DevExpress, whose button editor starts
    /// with one ellipsis button.
    /// </summary>
    public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
    public DefaultBoolean AllowHtmlDraw { get; set; }
    protected override BaseEdit CreateEditorCore() => new ButtonEdit();
    public event ButtonPressedEventHandler ButtonClick;
    public event ButtonPressedEventHandler ButtonPressed;
    internal void RaiseButtonClick(object sender, ButtonPressedEventArgs e) => ButtonClick?.Invoke(sender, e);
    internal void RaiseButtonPressed(object sender, ButtonPressedEventArgs e) => ButtonPressed?.Invoke(sender, e);
}
