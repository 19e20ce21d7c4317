// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfoCollection): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo;

public class GridCellInfoCollection : List<GridCellInfo> {
    public GridCellInfo this[GridColumn column] => this.FirstOrDefault(c => c.Column == column);
}
