// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.ComboBoxItemCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Repository;

public class ComboBoxItemCollection : Collection<object> {
    internal event EventHandler Changed;
    public void AddRange(object[] items) { foreach (var i in items) Add(i); }
    protected override void InsertItem(int index, object item) { base.InsertItem(index, item); Changed?.Invoke(this, EventArgs.Empty); }
    protected override void RemoveItem(int index) { base.RemoveItem(index); Changed?.Invoke(this, EventArgs.Empty); }
    protected override void ClearItems() { base.ClearItems(); Changed?.Invoke(this, EventArgs.Empty); }
}
