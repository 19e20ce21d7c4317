// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.ViewInfo.GridDataRowInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo;

public class GridDataRowInfo : GridRowInfo {
    public GridCellInfoCollection Cells { get; } = new GridCellInfoCollection();
}
