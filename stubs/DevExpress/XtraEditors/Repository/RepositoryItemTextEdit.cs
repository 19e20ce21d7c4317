// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemTextEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemTextEdit : RepositoryItem {
    /// <summary>Kept only; the stand-in's editors can always take the focus.</summary>
    public bool AllowFocused { get; set; } = true;
    public new TextEdit OwnerEdit => (TextEdit)base.OwnerEdit;
    int maxLength;
    char passwordChar;
    TextEditStyles textEditStyle;
    public int MaxLength { get => maxLength; set => Set(ref maxLength, value); }
    public char PasswordChar { get => passwordChar; set => Set(ref passwordChar, value); }
    public TextEditStyles TextEditStyle { get => textEditStyle; set => Set(ref textEditStyle, value); }
    public DefaultBoolean AllowNullInput { get; set; }
    public string NullValuePrompt { get; set; } = "";
    public bool NullValuePromptShowForEmptyValue { get; set; }
    public CharacterCasing CharacterCasing { get; set; }
    public MaskProperties Mask { get; } = new MaskProperties();
    public MaskSettings MaskSettings { get; } = new MaskSettings();
    public bool UseMaskAsDisplayFormat { get => Mask.UseMaskAsDisplayFormat; set => Mask.UseMaskAsDisplayFormat = value; }
    protected override BaseEdit CreateEditorCore() => new TextEdit();
    /// <summary>Typed text as a value: numbers and dates by the mask, else the text.</summary>
    internal override object ParseText(object sender, string text, object oldValue) {
        var e = RaiseParseEditValue(sender, text);
        if (e.Handled || !(e.Value is string s)) return e.Value;
        if (s == "" && !(oldValue is string)) return null;
        if (Mask.MaskType == MaskType.Numeric) return decimal.TryParse(s, out var d) ? d : oldValue;
        if (Mask.MaskType == MaskType.DateTime || Mask.MaskType == MaskType.DateTimeAdvancingCaret) return DateTime.TryParse(s, out var t) ? t : oldValue;
        return s;
    }
    /// <summary>
    /// BeforeShowMenu is never raised in this stub, unlike DevExpress, which raises it before the
    /// editor's context menu opens.
    /// </summary>
    public event BeforeShowMenuEventHandler BeforeShowMenu;
}
