// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.ViewFilter): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public class ViewFilter {
    public void Clear() { }
}
