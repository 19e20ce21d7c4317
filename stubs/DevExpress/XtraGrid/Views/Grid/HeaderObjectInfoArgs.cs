// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.HeaderObjectInfoArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public class HeaderObjectInfoArgs {
    public bool AllowColoring { get; set; }
    public string Caption { get; set; }
}
