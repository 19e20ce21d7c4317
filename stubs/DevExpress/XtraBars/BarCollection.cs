// Stand-in for DevExpress (DevExpress.XtraBars.BarCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraBars;

public class BarCollection : Collection<Bar> {
    public void AddRange(Bar[] bars) { foreach (var b in bars) Add(b); }
}
