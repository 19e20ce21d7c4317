// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.KanbanGroupFooterButton): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Tile;

public class KanbanGroupFooterButton {
    public DefaultBoolean Visible { get; set; }
}
