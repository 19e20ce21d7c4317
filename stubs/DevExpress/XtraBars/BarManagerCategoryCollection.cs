// Stand-in for DevExpress (DevExpress.XtraBars.BarManagerCategoryCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars;

public class BarManagerCategoryCollection : Collection<BarManagerCategory> {
    public void AddRange(BarManagerCategory[] categories) { foreach (var c in categories) Add(c); }
}
