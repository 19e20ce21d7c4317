// Stand-in for DevExpress (DevExpress.XtraGrid.OptionsColumnLayout): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraGrid;

public class OptionsColumnLayout {
    public bool StoreAppearance { get; set; }
    public bool StoreAllOptions { get; set; }
    public bool AddNewColumns { get; set; } = true;
    public bool RemoveOldColumns { get; set; } = true;
}
