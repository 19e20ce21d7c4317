// Stand-in for DevExpress (DevExpress.XtraGrid.GridLevelTree): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraGrid;

public class GridLevelTree {
    public List<GridLevelNode> Nodes { get; } = new List<GridLevelNode>();
}
