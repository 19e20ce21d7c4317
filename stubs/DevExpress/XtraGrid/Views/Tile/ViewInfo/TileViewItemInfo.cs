// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.ViewInfo.TileViewItemInfo): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Tile.ViewInfo;

public class TileViewItemInfo {
    public List<TileViewElementInfo> Elements { get; } = new List<TileViewElementInfo>();
}
