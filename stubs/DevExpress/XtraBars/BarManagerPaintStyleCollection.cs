// Stand-in for DevExpress (DevExpress.XtraBars.BarManagerPaintStyleCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars;

public class BarManagerPaintStyleCollection : Collection<BarManagerPaintStyle> {
    public BarManagerPaintStyle this[string name] => this.FirstOrDefault(s => s.Name == name);
}
