// Stand-in for DevExpress (DevExpress.XtraBars.BarEditItem): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars;

public class BarEditItem : BarItem {
    object editValue;
    public RepositoryItem Edit { get; set; }
    public int EditWidth { get; set; } = 100;
    public int EditHeight { get; set; }
    internal override BarItemLink CreateLink() => new BarEditItemLink(this);
    public object EditValue { get => editValue; set { if (Equals(editValue, value)) return; editValue = value; EditValueChanged?.Invoke(this, EventArgs.Empty); } }
    public ControlBindingsCollection DataBindings => bindings ??= new ControlBindingsCollection(new BindableItem(this));
    ControlBindingsCollection bindings;
    /// <summary>Shows the item's editor in the tool strip.</summary>
    internal override ToolStripItem CreateToolStripItem() {
        var editor = (Edit ?? new RepositoryItemTextEdit()).CreateEditor();
        editor.Width = EditWidth;
        editor.EditValue = EditValue;
        editor.EditValueChanged += (s, e) => EditValue = editor.EditValue;
        EditValueChanged += (s, e) => editor.EditValue = EditValue;
        editor.Enter += (s, e) => { if (Manager != null) Manager.ActiveEditor = editor; ShownEditor?.Invoke(this, new ItemClickEventArgs(this, Links.FirstOrDefault())); };
        editor.Leave += (s, e) => { HiddenEditor?.Invoke(this, new ItemClickEventArgs(this, Links.FirstOrDefault())); if (Manager?.ActiveEditor == editor) Manager.ActiveEditor = null; };
        // Here the editor stays in the tool strip as a live control at all times; DevExpress draws
        // the value and creates the in-place editor only when the item is activated.
        return new ToolStripControlHost(editor);
    }
    public event EventHandler EditValueChanged;
    public event ItemClickEventHandler ShownEditor;
    public event ItemClickEventHandler HiddenEditor;
}
