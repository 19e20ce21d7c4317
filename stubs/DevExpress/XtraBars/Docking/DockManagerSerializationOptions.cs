// Stand-in for DevExpress (DevExpress.XtraBars.Docking.DockManagerSerializationOptions): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraBars.Docking;

public class DockManagerSerializationOptions {
    public bool RestoreDockPanelsText { get; set; } = true;
}
