// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.IndicatorObjectInfoArgs): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Grid;

public class IndicatorObjectInfoArgs {
    public bool IsRowIndicator { get; set; }
    public int ImageIndex { get; set; } = -1;
}
