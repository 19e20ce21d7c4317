// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.BeforeItemDropEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Tile;

public delegate void BeforeItemDropEventHandler(object sender, BeforeItemDropEventArgs e);
