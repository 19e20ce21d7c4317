// Stand-in for DevExpress (DevExpress.XtraGrid.GridLevelNode): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid;

public class GridLevelNode {
    public string RelationName { get; set; }
    public BaseView LevelTemplate { get; set; }
    public List<GridLevelNode> Nodes { get; } = new List<GridLevelNode>();
}
