// Stand-in for DevExpress (DevExpress.XtraEditors.BaseEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class BaseEdit : Control, ISupportInitialize {
    RepositoryItem properties;
    object editValue;
    /// <summary>Settings of the editor; each editor type creates its own kind.</summary>
    public RepositoryItem Properties { get { if (properties == null) { properties = EditorRegistrationInfo.Default.Editors[EditorTypeName]?.CreateRepositoryItem() ?? CreateRepositoryItem(); properties.OwnerEdit = this; properties.Changed += (s, e) => OnPropertiesChanged(); } return properties; } }
    protected virtual RepositoryItem CreateRepositoryItem() => new RepositoryItem();
    public virtual string EditorTypeName => GetType().Name;
    public object EditValue {
        get => editValue;
        set {
            if (Equals(editValue, value)) return;
            var args = new ChangingEventArgs(editValue, value);
            Properties.RaiseEditValueChanging(this, args);
            if (args.Cancel) { OnEditValueShown(); return; }
            editValue = args.NewValue;
            OnEditValueShown();
            OnEditValueChanged();
        }
    }
    public bool ReadOnly { get => Properties.ReadOnly; set => Properties.ReadOnly = value; }
    public bool IsModified { get; set; }
    public ToolTipController ToolTipController { get; set; }
    public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    public IDXMenuManager MenuManager { get; set; }
    public IStyleController StyleController { get; set; }
    public bool AutoSizeInLayoutControl { get; set; }
    public Control PopupWindow => GetPopupWindow();
    protected virtual Control GetPopupWindow() => null;
    /// <summary>Shows the value in the inner Windows Forms control.</summary>
    protected virtual void OnEditValueShown() { }
    /// <summary>Applies changed settings to the inner Windows Forms control.</summary>
    protected virtual void OnPropertiesChanged() { }
    protected virtual void OnEditValueChanged() => Properties.RaiseEditValueChanged(this);
    public event ChangingEventHandler EditValueChanging { add => Properties.EditValueChanging += value; remove => Properties.EditValueChanging -= value; }
    public event EventHandler EditValueChanged { add => Properties.EditValueChanged += value; remove => Properties.EditValueChanged -= value; }
    public event ConvertEditValueEventHandler FormatEditValue { add => Properties.FormatEditValue += value; remove => Properties.FormatEditValue -= value; }
    public event ConvertEditValueEventHandler ParseEditValue { add => Properties.ParseEditValue += value; remove => Properties.ParseEditValue -= value; }
    public event CustomDisplayTextEventHandler CustomDisplayText { add => Properties.CustomDisplayText += value; remove => Properties.CustomDisplayText -= value; }
    /// <summary>Raises the editor's and its settings' events for input that reaches the inner control.</summary>
    protected void HookInner(Control inner) {
        inner.KeyDown += (s, e) => OnKeyDown(e);
        inner.KeyUp += (s, e) => OnEditorKeyUp(e);
        inner.KeyPress += (s, e) => OnKeyPress(e);
        inner.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
        inner.MouseDown += (s, e) => OnMouseDown(e);
        inner.MouseUp += (s, e) => OnMouseUp(e);
        inner.MouseWheel += (s, e) => OnMouseWheel(e);
        inner.Click += (s, e) => OnClick(e);
        inner.DoubleClick += (s, e) => OnDoubleClick(e);
    }
    protected virtual void OnEditorKeyUp(KeyEventArgs e) => OnKeyUp(e);
    protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); Properties.RaiseKeyDown(this, e); }
    protected override void OnKeyUp(KeyEventArgs e) { base.OnKeyUp(e); Properties.RaiseKeyUp(this, e); }
    protected override void OnKeyPress(KeyPressEventArgs e) { base.OnKeyPress(e); Properties.RaiseKeyPress(this, e); }
    protected override void OnClick(EventArgs e) { base.OnClick(e); Properties.RaiseClick(this, e); }
    protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); Properties.RaiseDoubleClick(this, e); }
    protected override void OnEnter(EventArgs e) { base.OnEnter(e); Properties.RaiseEnter(this, e); }
    protected override void OnLeave(EventArgs e) { base.OnLeave(e); Properties.RaiseLeave(this, e); }
    protected override void OnValidating(CancelEventArgs e) { base.OnValidating(e); Properties.RaiseValidating(this, e); }
    public void SendMouse(Point p, MouseButtons button) => OnMouseDown(new MouseEventArgs(button, 1, p.X, p.Y, 0));
    public void SendMouseUp(Point p, MouseButtons button) => OnMouseUp(new MouseEventArgs(button, 1, p.X, p.Y, 0));
    public virtual void Paste() { }
    public virtual void DeselectAll() { }
    public Image ErrorIcon { get; set; }
    public string ErrorText { get; set; }
    public void LayoutChanged() => PerformLayout();
    /// <summary>Validates the editor's value as leaving it would.</summary>
    public bool DoValidate() { var e = new CancelEventArgs(); OnValidating(e); if (!e.Cancel) OnValidated(EventArgs.Empty); return !e.Cancel; }
    /// <summary>Whether the editor takes the key itself, as QueryProcessKey decides.</summary>
    public virtual bool IsNeededKey(KeyEventArgs e) => Properties.IsNeededKey(this, e.KeyData);
    protected override bool IsInputKey(Keys keyData) => IsNeededKey(new KeyEventArgs(keyData)) || base.IsInputKey(keyData);
    /// <summary>
    /// BeginInit and EndInit do nothing in this stub, whereas in DevExpress they hold back property
    /// and layout updates until initialization ends.
    /// </summary>
    public void BeginInit() { }
    public void EndInit() { }
    /// <summary>The text of the editor's tool tip.</summary>
    public string ToolTip { get => toolTip; set { toolTip = value; (tip ??= new ToolTip()).SetToolTip(this, value); } }
    string toolTip;
    ToolTip tip;
    public bool EditorContainsFocus => ContainsFocus;
}
