// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.KanbanGroupCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Tile;

public class KanbanGroupCollection : List<KanbanGroup> {
}
