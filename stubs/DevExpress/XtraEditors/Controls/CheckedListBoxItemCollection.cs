// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.CheckedListBoxItemCollection): plain Windows Forms, no look and feel of its own.
using System.Collections;

namespace DevExpress.XtraEditors.Controls;

public class CheckedListBoxItemCollection : IEnumerable<CheckedListBoxItem> {
    readonly CheckedListBoxControl owner;
    internal CheckedListBoxItemCollection(CheckedListBoxControl owner) { this.owner = owner; }
    public int Count => owner.BaseItems.Count;
    public CheckedListBoxItem this[int index] => (CheckedListBoxItem)owner.BaseItems[index];
    public int Add(object value, string description, CheckState checkState, bool enabled) { var item = new CheckedListBoxItem(value, description, checkState, enabled) { Owner = owner }; var i = owner.BaseItems.Add(item); owner.SetItemCheckState(i, checkState); return i; }
    public int Add(object value) => Add(value, null, CheckState.Unchecked, true);
    public void AddRange(CheckedListBoxItem[] items) { foreach (var item in items) { item.Owner = owner; var i = owner.BaseItems.Add(item); owner.SetItemCheckState(i, item.CheckState); } }
    public void Clear() => owner.BaseItems.Clear();
    public IEnumerator<CheckedListBoxItem> GetEnumerator() => owner.BaseItems.Cast<CheckedListBoxItem>().GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
