// Stand-in for DevExpress (DevExpress.XtraBars.BarItems): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars;

public class BarItems : Collection<BarItem> {
    protected override void InsertItem(int index, BarItem item) { base.InsertItem(index, item); CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Add, item)); }
    protected override void RemoveItem(int index) { var item = this[index]; base.RemoveItem(index); CollectionChanged?.Invoke(this, new CollectionChangeEventArgs(CollectionChangeAction.Remove, item)); }
    public event CollectionChangeEventHandler CollectionChanged;
    public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
    /// <summary>The item of that name, or null.</summary>
    public BarItem this[string name] => this.FirstOrDefault(i => i.Name == name);
}
