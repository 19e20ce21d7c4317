// Stand-in for DevExpress (DevExpress.XtraEditors.TextBoxMaskBox): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class TextBoxMaskBox : TextBox {
    public TextBoxMaskBox(TextEdit owner) { OwnerEdit = owner; }
    public TextEdit OwnerEdit { get; }
    public object EditValue => OwnerEdit.EditValue;
    public string MaskBoxText { get => Text; set => Text = value; }
    public int MaskBoxSelectionStart => SelectionStart;
}
