// Stand-in for DevExpress (DevExpress.XtraEditors.TextEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

/// <summary>
/// Text typing goes to an inner TextBoxMaskBox, and its text is parsed into EditValue; a showing
/// flag keeps text written from EditValue from being parsed back as user input.
/// </summary>
public class TextEdit : BaseEdit {
    bool showing;
    /// <summary>The Windows Forms control that takes the input.</summary>
    protected readonly Control Inner;
    public TextEdit() { Inner = CreateInner(); Inner.Dock = DockStyle.Fill; Controls.Add(Inner); Height = Inner.PreferredSize.Height; HookInner(Inner); Inner.TextChanged += (s, e) => { if (!showing) OnInnerTextChanged(); OnTextChanged(e); }; }
    protected virtual Control CreateInner() => new TextBoxMaskBox(this);
    public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTextEdit();
    protected virtual void OnInnerTextChanged() { IsModified = true; EditValue = Properties.ParseText(this, Inner.Text, EditValue); }
    protected override void OnEditValueShown() { showing = true; Inner.Text = Properties.GetDisplayText(EditValue); showing = false; }
    protected override void OnPropertiesChanged() { if (MaskBox != null) { MaskBox.MaxLength = Properties.MaxLength > 0 ? Properties.MaxLength : 32767; MaskBox.PasswordChar = Properties.PasswordChar; MaskBox.ReadOnly = Properties.ReadOnly || Properties.TextEditStyle != TextEditStyles.Standard; } }
    public override string Text { get => Inner.Text; set => Inner.Text = value; }
    public TextBoxMaskBox MaskBox => Inner as TextBoxMaskBox;
    public int SelectionStart { get => MaskBox?.SelectionStart ?? 0; set { if (MaskBox != null) MaskBox.SelectionStart = value; } }
    public int SelectionLength { get => MaskBox?.SelectionLength ?? 0; set { if (MaskBox != null) MaskBox.SelectionLength = value; } }
    public string SelectedText { get => MaskBox?.SelectedText ?? ""; set { if (MaskBox != null) MaskBox.SelectedText = value; } }
    public void SelectAll() => MaskBox?.SelectAll();
    public void ScrollToCaret() => MaskBox?.ScrollToCaret();
    public void Select(int start, int length) => MaskBox?.Select(start, length);
    public override void Paste() => MaskBox?.Paste();
    public override void DeselectAll() => MaskBox?.DeselectAll();
    /// <summary>True while the editor holds the focus.</summary>
    public bool IsEditorActive => ContainsFocus;
}
