// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.KanbanGroup): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Tile;

/// <summary>A column of a kanban board: the tiles whose group column holds GroupValue.</summary>
public class KanbanGroup {
    public string Name { get; set; }
    public string Caption { get; set; }
    public object GroupValue { get; set; }
    public AppearanceObject Appearance { get; } = new AppearanceObject();
    public bool Visible { get; set; } = true;
}
