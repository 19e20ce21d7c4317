// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItem): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItem : Component, ISupportInitialize {
    /// <summary>
    /// BeginInit suspends nothing, so each Set still raises Changed at once and EndInit raises it
    /// again; DevExpress holds updates until EndInit.
    /// </summary>
    public void BeginInit() { }
    public void EndInit() => OnChanged();
    bool readOnly;
    /// <summary>Raised when a setting changes that the editor shows.</summary>
    internal event EventHandler Changed;
    protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);
    protected void Set<T>(ref T field, T value) { field = value; OnChanged(); }
    public BaseEdit OwnerEdit { get; set; }
    public string Name { get; set; }
    public object Tag { get; set; }
    public bool ReadOnly { get => readOnly; set => Set(ref readOnly, value); }
    public bool AutoHeight { get; set; } = true;
    public string NullText { get; set; } = "";
    public BorderStyles BorderStyle { get; set; }
    public AppearanceObject Appearance { get; } = new AppearanceObject();
    public FormatInfo DisplayFormat { get; } = new FormatInfo();
    public FormatInfo EditFormat { get; } = new FormatInfo();
    public ContextMenu ContextMenu { get; set; }
    public ContextMenuStrip ContextMenuStrip { get; set; }
    /// <summary>
    /// Only the prefix is cut, so RepositoryItemImageComboBox gives "ImageComboBox", where
    /// DevExpress gives "ImageComboBoxEdit".
    /// </summary>
    public virtual string EditorTypeName => GetType().Name.Replace("RepositoryItem", "");
    /// <summary>A new editor of the kind these settings describe, with a copy of them.</summary>
    public virtual BaseEdit CreateEditor() { var edit = CreateEditorCore(); edit.Properties.Assign(this); return edit; }
    protected virtual BaseEdit CreateEditorCore() => new TextEdit();
    /// <summary>Copies the settings and handlers of another item of the same or a base kind.</summary>
    public virtual void Assign(RepositoryItem item) {
        for (var t = item.GetType(); t != typeof(Component); t = t.BaseType) {
            if (!t.IsInstanceOfType(this)) continue;
            foreach (var f in t.GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly))
                if (f.Name != "<OwnerEdit>k__BackingField" && f.Name != "Changed" && !f.IsInitOnly) f.SetValue(this, f.GetValue(item));
        }
        OnChanged();
    }
    /// <summary>Text shown for a value, after FormatEditValue and CustomDisplayText.</summary>
    public virtual string GetDisplayText(object value) {
        var conv = new ConvertEditValueEventArgs(value);
        FormatEditValue?.Invoke(OwnerEdit, conv);
        value = conv.Value;
        var text = value == null || value == DBNull.Value ? NullText : DisplayFormat.Format(value);
        var e = new CustomDisplayTextEventArgs(value, text);
        CustomDisplayText?.Invoke(OwnerEdit, e);
        return e.DisplayText;
    }
    internal ConvertEditValueEventArgs RaiseParseEditValue(object sender, object value) { var e = new ConvertEditValueEventArgs(value); ParseEditValue?.Invoke(sender, e); return e; }
    /// <summary>Value for typed text, after ParseEditValue.</summary>
    internal virtual object ParseText(object sender, string text, object oldValue) => RaiseParseEditValue(sender, text).Value;
    public event ChangingEventHandler EditValueChanging;
    public event EventHandler EditValueChanged;
    public event ConvertEditValueEventHandler FormatEditValue;
    public event ConvertEditValueEventHandler ParseEditValue;
    public event CustomDisplayTextEventHandler CustomDisplayText;
    public event KeyEventHandler KeyDown;
    public event KeyEventHandler KeyUp;
    public event KeyPressEventHandler KeyPress;
    public event EventHandler Click;
    public event EventHandler DoubleClick;
    public event EventHandler Enter;
    public event EventHandler Leave;
    public event CancelEventHandler Validating;
    public event QueryProcessKeyEventHandler QueryProcessKey;
    internal bool IsNeededKey(object sender, Keys keyData) { var q = new QueryProcessKeyEventArgs(keyData); QueryProcessKey?.Invoke(sender, q); return q.IsNeededKey; }
    internal void RaiseEditValueChanging(object sender, ChangingEventArgs e) => EditValueChanging?.Invoke(sender, e);
    internal void RaiseEditValueChanged(object sender) => EditValueChanged?.Invoke(sender, EventArgs.Empty);
    internal void RaiseKeyDown(object sender, KeyEventArgs e) => KeyDown?.Invoke(sender, e);
    internal void RaiseKeyUp(object sender, KeyEventArgs e) => KeyUp?.Invoke(sender, e);
    internal void RaiseKeyPress(object sender, KeyPressEventArgs e) => KeyPress?.Invoke(sender, e);
    internal void RaiseClick(object sender, EventArgs e) => Click?.Invoke(sender, e);
    internal void RaiseDoubleClick(object sender, EventArgs e) => DoubleClick?.Invoke(sender, e);
    internal void RaiseEnter(object sender, EventArgs e) => Enter?.Invoke(sender, e);
    internal void RaiseLeave(object sender, EventArgs e) => Leave?.Invoke(sender, e);
    internal void RaiseValidating(object sender, CancelEventArgs e) => Validating?.Invoke(sender, e);
}
