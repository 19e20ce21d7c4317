// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.ColumnViewOptionsSelection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public class ColumnViewOptionsSelection {
    public bool MultiSelect { get; set; }
}
