// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.ViewInfo.GridRowInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo;

public class GridRowInfo {
    public int RowHandle { get; set; }
    public Rectangle Bounds { get; set; }
}
