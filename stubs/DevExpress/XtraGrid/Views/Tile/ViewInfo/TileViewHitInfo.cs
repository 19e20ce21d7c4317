// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Tile.ViewInfo.TileViewHitInfo): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Tile.ViewInfo;

public class TileViewHitInfo {
    public TileControlHitTest HitTest { get; set; }
    public TileViewItemInfo ItemInfo { get; set; }
}
