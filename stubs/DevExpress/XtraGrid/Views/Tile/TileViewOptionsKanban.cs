// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.TileViewOptionsKanban): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Tile;

public class TileViewOptionsKanban {
    public KanbanGroupCollection Groups { get; } = new KanbanGroupCollection();
    public DefaultBoolean ShowGroupBackground { get; set; }
    public KanbanGroupFooterButton GroupFooterButton { get; } = new KanbanGroupFooterButton();
    public ContextButtonOptions GroupHeaderContextButtonOptions { get; } = new ContextButtonOptions();
}
