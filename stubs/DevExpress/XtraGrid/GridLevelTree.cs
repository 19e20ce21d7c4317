// Stand-in for DevExpress (DevExpress.XtraGrid.GridLevelTree): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid;

public class GridLevelTree : GridLevelNode {
}
