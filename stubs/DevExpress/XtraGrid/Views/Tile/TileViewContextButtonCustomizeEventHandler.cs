// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.TileViewContextButtonCustomizeEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Tile;

public delegate void TileViewContextButtonCustomizeEventHandler(object sender, TileViewContextButtonCustomizeEventArgs e);
