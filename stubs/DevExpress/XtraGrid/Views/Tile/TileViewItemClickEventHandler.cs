// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.TileViewItemClickEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Tile;

public delegate void TileViewItemClickEventHandler(object sender, TileViewItemClickEventArgs e);
