// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.EditorButtonCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls;

public class EditorButtonCollection : Collection<EditorButton> {
    internal event EventHandler Changed;
    public new int Add(EditorButton button) { base.Add(button); return Count - 1; }
    public void AddRange(EditorButton[] buttons) { foreach (var b in buttons) Add(b); }
    protected override void InsertItem(int index, EditorButton item) { item.Collection = this; base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
    protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(this, EventArgs.Empty); }
    protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(this, EventArgs.Empty); }
    internal void RaiseChanged() => Changed?.Invoke(this, EventArgs.Empty);
}
