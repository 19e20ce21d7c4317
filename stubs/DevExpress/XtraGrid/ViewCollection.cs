// Stand-in for DevExpress (DevExpress.XtraGrid.ViewCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid;

public class ViewCollection : Collection<BaseView> {
    public void AddRange(BaseView[] views) { foreach (var v in views) Add(v); }
}
