// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.ViewInfo.GridRowInfoCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo;

public class GridRowInfoCollection : List<GridRowInfo> {
    public GridRowInfo FindRow(int rowHandle) => this.FirstOrDefault(r => r.RowHandle == rowHandle);
}
