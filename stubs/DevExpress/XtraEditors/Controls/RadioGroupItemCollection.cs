// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.RadioGroupItemCollection): plain Windows Forms, no look and feel of its own.
using System.Collections;

namespace DevExpress.XtraEditors.Controls;

public class RadioGroupItemCollection : IEnumerable<RadioGroupItem> {
    readonly List<RadioGroupItem> items = new List<RadioGroupItem>();
    /// <summary>Raised when items are added or removed.</summary>
    internal event EventHandler Changed;
    public int Count => items.Count;
    public RadioGroupItem this[int index] => items[index];
    public int Add(RadioGroupItem item) { items.Add(item); Changed?.Invoke(this, EventArgs.Empty); return items.Count - 1; }
    public void AddRange(RadioGroupItem[] range) { items.AddRange(range); Changed?.Invoke(this, EventArgs.Empty); }
    public void Clear() { items.Clear(); Changed?.Invoke(this, EventArgs.Empty); }
    public int IndexOf(RadioGroupItem item) => item == null ? -1 : items.IndexOf(item);
    /// <summary>The first item whose value equals the given one, or null.</summary>
    public RadioGroupItem GetItemByValue(object value) => items.FirstOrDefault(i => Equals(i.Value, value));
    public IEnumerator<RadioGroupItem> GetEnumerator() => items.GetEnumerator();
    IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
}
