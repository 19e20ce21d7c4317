// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridOptionsClipboard): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Export;

namespace DevExpress.XtraGrid.Views.Grid;

public class GridOptionsClipboard {
    public PasteMode PasteMode { get; set; }
}
