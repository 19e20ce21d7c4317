// Stand-in for DevExpress (DevExpress.XtraLayout.Utils.BaseItemCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraLayout.Utils;

public class BaseItemCollection : Collection<BaseLayoutItem> {
    public BaseItemCollection() { }
    public BaseItemCollection(IEnumerable<BaseLayoutItem> items) : base(items.ToList()) { }
    public void AddRange(BaseLayoutItem[] items) { foreach (var i in items) Add(i); }
}
