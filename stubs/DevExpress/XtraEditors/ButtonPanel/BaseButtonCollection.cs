// Stand-in for DevExpress (DevExpress.XtraEditors.ButtonPanel.BaseButtonCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.ButtonPanel;

public class BaseButtonCollection : Collection<IBaseButton> {
    public void AddRange(IBaseButton[] buttons) { foreach (var b in buttons) Add(b); }
}
