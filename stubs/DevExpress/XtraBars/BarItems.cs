// Stand-in for DevExpress (DevExpress.XtraBars.BarItems): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars;

public class BarItems : Collection<BarItem> {
    public void AddRange(BarItem[] items) { foreach (var i in items) Add(i); }
}
