// Stand-in for DevExpress (DevExpress.XtraGrid.GridLevelNode): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid;

public class GridLevelNode {
    public string RelationName { get; set; }
    public BaseView LevelTemplate { get; set; }
}
