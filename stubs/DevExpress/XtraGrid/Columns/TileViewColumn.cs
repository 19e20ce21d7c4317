// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.TileViewColumn): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Columns;

public class TileViewColumn : GridColumn {
}
