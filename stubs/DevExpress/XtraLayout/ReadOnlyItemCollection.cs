// Stand-in for DevExpress (DevExpress.XtraLayout.ReadOnlyItemCollection): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout;

public class ReadOnlyItemCollection : BaseItemCollection {
    public ReadOnlyItemCollection(IEnumerable<BaseLayoutItem> items) : base(items) { }
    public BaseLayoutItem FindByName(string name) => this.FirstOrDefault(i => i.Name == name);
}
