// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.TileViewItemCustomizeEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Tile;

public delegate void TileViewItemCustomizeEventHandler(object sender, TileViewItemCustomizeEventArgs e);
